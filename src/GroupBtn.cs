/*
 * Exposes a static RefreshInfoUI hook whose body is currently empty.
 */
using Aptitude;
using UnityEngine;

public class GroupBtn : MonoBehaviour
{
    public static void RefreshInfoUI()
    {
    }
}
