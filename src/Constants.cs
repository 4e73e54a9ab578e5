/*
 * Holds shared message strings for game prompts and for password, sign-up and bet feedback, as
 * public static fields. It also declares a Section enum with explicit values, and ButtonSplits
 * holds bet-type label texts with their odds.
 */
using UnityEngine;

public class Constants {

    /// <summary>
    /// These fields are static but neither const nor readonly, so any code can reassign them at
    /// runtime and every later reader sees the new text.
    /// </summary>
    public static string NOT_ENOUGH_POINTS = "NOT ENOUGH POINTS AND TOP UP YOUR ACCOUNT";
    public static string PASSWORD_CHANGED_MSG = "Your password has been changed SUCCESSFULLY!";
    public static string PASSWORD_CHANGED_INVALID = "Please check your current password!";
    public static string PASSWORD_CHANGED_CONF_INVALID = "Confirm password is not same as current password!";
    public static string PASSWORD_CHANGED_EMPTY = "Password can't be empty!";
    public static string PLACE_YOUR_CHIPS = "Place your chips";
    public static string PLACE_YOUR_BETS = "Place your bets.";
    public static string PLACE_YOUR_PLAYS = "Place Your Plays";
    public static string NO_MORE_BETS = "No More Bets.";
    public static string NO_MORE_PLAY = "No More Play";
    public static string NO_MORE_PLAYS = "No More Plays";
    public static string LAST_CHANCE = "Last Chance";
    public static string BET_ATLEAST_TWO = "Bet must be 2 or more !";
    public static string PLEASE_MAKE_BET = "Please make a bet. Minimum Bet is 1";
    public static string MIN_BET = "Your minimum bet is 1";
    public static string FOR_AMUSE_NO_CASH = "For amusement only No cash value";

    public static string SIGNUP_EMPTY_USERNAME = "Please Enter Username";
    public static string SIGNUP_INVALID_DOB = "Enter valid Date of Birth";
    public static string SIGNUP_EMPTY_EMAIL = "Email should not be empty";
    public static string SIGNUP_INVALID_EMAIL = "Enter valid Email";
    public static string SIGNUP_LOGGING_IN = "Logging In.....";

    public static string YOU_WIN = "YOU WIN";
    public static string BET_SAVED = "Your bet has been accepted";
    /// <summary>
    /// Ends with a space so that an ID appended directly after it reads cleanly.
    /// </summary>
    public static string BET_SAVED_ID = "Your bet has been Accepted. ID: ";
    public static string YOUR_BET_ACCEPTED = "Your bet Accepted";
    public static string MAX_LIMIT_REACHED = "Maximum bet limit reached";
    public static string TRY_AGAIN = "TRY AGAIN";
    /// <summary>
    /// The explicit values make (int)Section.TC equal 2 and (int)Section.POWER equal 3. No member
    /// has the value 0, so default(Section) is an unnamed value.
    /// </summary>
    public enum Section { TC = 2, POWER = 3 }
    
}

/// <summary>
/// Each field maps a bet kind to its display text. Three fields share the word Split and differ
/// only in their odds, so choose them by field name rather than by text.
/// </summary>
public class ButtonSplits
{
    public static string TopLine5 = "Topline With Odds 6:1";
    public static string Street3 = "Street With Odds 11:1";
    public static string Split12 = "Split With Odds 2:1";
    public static string Corner4 = "Corner With Odds 8:1";
    public static string Split2 = "Split With Odds 17:1";
    public static string Single1 = "Straight up With Odds 35:1";
    public static string Line6 = "Line With Odds 5:1";
    public static string Split18 = "Split With Odds 1:1";
}
