/*
 * Serializable record of one payslip line: a seat id, its chip amount and its win prize.
 */
using UnityEngine;

[System.Serializable]
public class PayslipSlot
{
    public string seat;
    public int chip;
    public int winPrize;

    public PayslipSlot(string seat,int chip,int winPrize)
    {
        this.winPrize = winPrize;
        this.chip = chip;
        this.seat = seat;
    }
}
