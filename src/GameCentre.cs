/*
 * Declares what a game screen must provide: showing and scaling the power-spin multiplier around a
 * spin, closing the win dialog, cancelling tweens, and updating the result, draw time, timer,
 * chips, balance, room and status text, plus toggling a blocker.
 */
using UnityEngine;

public interface GameCentre
{
	void Init();

	void ShowPowerModeAfterSpin(bool powerSpinMode, int powerSpinValue);

	void ShowPowerModeOnReset(bool powerSpinMode, int powerSpinValue);

	void ShowPowerModeBeforeSpin(bool powerSpinMode, int powerSpinValue);

	void ScalePowerModeOnSpin(bool powerSpinMode, int powerSpinValue);

	void CloseWinDialog();

	Transform GetResult();

	void UpdateResult(string data);

	void CancelTweens();

	void UpdateDrawTime(string data);

	void UpdateStatusMsg(string msg);

	void UpdateRoomID(string roomid);

	void UpdateTimer(int sec);

	void UpdatePlayForChips(string inp);

	void UpdateWonChips(string chips);

	void UpdateBalance(string v);

	void UpdateMsg(bool flag);

	void EnableBlocker(bool enabled);
}
