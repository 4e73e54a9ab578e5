/*
 * Three billboard modes, with underlying values 0, 1 and 2 in declaration order.
 */
using UnityEngine;

public enum RenderBillBoardType
{
	Normal,
	Horizontal,
	Vertical
}
