/*
 * Exposes the most recently awakened instance through a static property set in Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class InstructionPanel : MonoBehaviour {


	public Image BG;

	public Text Txt;
	public static InstructionPanel instance { get; set; }

    void Awake()
    {
        instance = this;    
    }

}
