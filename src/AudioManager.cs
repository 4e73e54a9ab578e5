/*
 * Central sound player: callers pass an Effects or Music value, and the matching clip assigned in
 * the inspector is fired with PlayOneShot on one of two AudioSources. Effects go to
 * effectsAudioSource through a one-frame coroutine started by PlayEffects. PlayMusic and
 * PlayNumberSounds play directly on musicAudioSource. Clips are grouped per game by the suffixes
 * TC, DC, JJ, SW and RT, and each switch case maps one enum value to one clip field. Other scripts
 * reach the component through the static Instance property, and StopSound and Mute act on the
 * sources as a whole.
 */
using System.Collections;
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    /// <summary>
    /// Each member selects one clip in AudioEffects. Values are implicit and numbered from 0 in
    /// declaration order, so inserting or moving a member shifts the integer of every member after
    /// it. A new member also needs its own case in AudioEffects, because that switch has no default
    /// and an unmatched value plays nothing.
    /// </summary>
    public enum Effects
    {
        LOGIN_SOUND,

        WHEEL_STOP_TC,
        BET_PLACED_TC,
        COUNTDOWN_TC,
        INFO_BTN_TC,
        GAME_BTN_TC,
        NO_MORE_BET_TC,
        PLACE_BETS_TC,
        NO_WIN_TC,
        WIN_TC,

        WHEEL_STOP_DC,
        BET_PLACED_DC,
        COUNTDOWN_DC,
        INFO_BTN_DC,
        GAME_BTN_DC,
        NO_MORE_BET_DC,
        PLACE_BETS_DC,
        NO_WIN_DC,
        WIN_DC,

        BET_PLACED_JJ,
        COUNTDOWN_JJ,
        INFO_BTN_JJ,
        GAME_BTN_JJ,
        NO_MORE_BET_JJ,
        PLACE_BETS_JJ,
        NO_WIN_JJ,
        WIN_JJ,

        BET_PLACED_SW,
        COUNTDOWN_SW,
        INFO_BTN_SW,
        GAME_BTN_SW,
        NO_MORE_BET_SW,
        PLACE_BETS_SW,
        NO_WIN_SW,
        WIN_SW,

        COUNTDOWN_RT,
        INFO_BTN_RT,
        GAME_BTN_RT,
        NO_MORE_BET_RT,
        PLACE_BETS_RT,
        NO_WIN_RT,
        WIN_RT,
        GREEN,
        RED,
        BLACK,
        WHEEL_R,

        FINAL_CHANCE,
        COIN_ANIMATION
    }

    /// <summary>
    /// Despite the name, these select short button, chip and undo clips, which PlayMusic plays on
    /// musicAudioSource. As with Effects, a new member needs its own case in PlayMusic, since that
    /// switch has no default.
    /// </summary>
    public enum Music
    {
        CHIPS_TC,
        CHIPS_DC,
        CHIPS_SW,
        CHIPS_JJ,
        CHIPS_RT,
        BUTTON_TC,
        BUTTON_DC,
        BUTTON_SW,
        BUTTON_RT,
        BUTTON_JJ,
        GRP_BUTTON_JJ,
        UNDO_TC,
        UNDO_DC,
        UNDO_JJ,
        UNDO_SW,
        UNDO_RT

    }

    /// <summary>
    /// This is a separate source from the two that play the clips below; in this class only Mute
    /// touches it, and Mute stops it.
    /// </summary>
    public AudioSource wheelSpinSound;
    public AudioClip wheel1Clip;
    public AudioClip loginBtnClip;

    /// <summary>
    /// wheel2Clip sits under this header, but it is played for both WHEEL_STOP_TC and
    /// WHEEL_STOP_DC, so replacing it changes both sounds.
    /// </summary>
    [Header("Triple Chance")]
    public AudioClip wheel2Clip;
    public AudioClip buttonClipTC;
    public AudioClip betPlacedTC;
    public AudioClip chipClipTC;
    public AudioClip countDownTC;
    public AudioClip infoPanelBtnTC;
    public AudioClip gameBtnTC;
    public AudioClip noMoreBetClipTC;
    public AudioClip placeYourBetTC;
    public AudioClip undoClipTC;
    public AudioClip wheelSpinClipTC;
    public AudioClip noWinClipTC;
    public AudioClip winClipTC;

    [Header("Double Chance")]
    public AudioClip buttonClipDC;
    public AudioClip betPlacedDC;
    public AudioClip chipClipDC;
    public AudioClip countDownDC;
    public AudioClip infoPanelBtnDC;
    public AudioClip gameBtnDC;
    public AudioClip noMoreBetClipDC;
    public AudioClip placeYourBetDC;
    public AudioClip undoClipDC;
    public AudioClip wheelSpinClipDC;
    public AudioClip noWinClipDC;
    public AudioClip winClipDC;

    [Header("Jeeto Joker")]
    public AudioClip buttonClipJJ;
    public AudioClip betPlacedJJ;
    public AudioClip chipClipJJ;
    public AudioClip grpButtonJJ;
    public AudioClip countDownJJ;
    public AudioClip gameBtnJJ;
    public AudioClip infoPanelBtnJJ;
    public AudioClip noMoreBetClipJJ;
    public AudioClip placeYourBetJJ;
    public AudioClip undoClipJJ;
    public AudioClip wheelSpinClipJJ;
    public AudioClip noWinClipJJ;
    public AudioClip winClipJJ;

    [Header("Spin2Win")]
    public AudioClip buttonClipSW;
    public AudioClip betPlacedSW;
    public AudioClip chipClipSW;
    public AudioClip countDownSW;
    public AudioClip gameBtnSW;
    public AudioClip infoPanelBtnSW;
    public AudioClip noMoreBetClipSW;
    public AudioClip placeYourBetSW;
    public AudioClip undoClipSW;
    public AudioClip wheelSpinClipSW;
    public AudioClip noWinClipSW;
    public AudioClip winClipSW;

    [Header("Roulette")]
    public AudioClip buttonClipRT;
    public AudioClip chipClipRT;
    public AudioClip gameBtnRT;
    public AudioClip infoPanelBtnRT;
    public AudioClip noMoreBetClipRT;
    public AudioClip placeYourBetRT;
    public AudioClip wheelClipRT;
    /// <summary>
    /// PlayNumberSounds indexes this array directly, so the element order here decides which clip
    /// each index plays.
    /// </summary>
    public AudioClip[] numberClips;
    public AudioClip red;
    public AudioClip black;
    public AudioClip green;
    public AudioClip winClipR;
    public AudioClip noWinClipR;

    /// <summary>
    /// These are not tied to one game suffix; FINAL_CHANCE and COIN_ANIMATION play the first two.
    /// </summary>
    public AudioClip finalChanceClip;
    public AudioClip coinClip;
    public AudioClip afterSpinClip;

    /// <summary>
    /// effectsAudioSource carries the clips AudioEffects plays, and musicAudioSource carries the
    /// Music and number clips. PlayOneShot lets several clips overlap on one source, and Stop on
    /// that source cuts all of them.
    /// </summary>
    public AudioSource effectsAudioSource;
    public AudioSource musicAudioSource;

    /// <summary>
    /// This caches the result of the scene search below. Unity's overloaded null check treats a
    /// destroyed component as null, so once the cached instance is destroyed, the next read of
    /// Instance searches the scene again.
    /// </summary>
    static AudioManager audioManager;
    public static AudioManager Instance
    {
        get
        {
            // The first read pays for FindObjectOfType and later reads return the cache. If no
            // active AudioManager is found, the cache stays null and every read repeats the
            // search.
            if (audioManager == null)
            {
                audioManager = FindObjectOfType<AudioManager>();
            }
            return audioManager;
        }
    }


    /// <summary>
    /// The clip starts on the same frame, because StartCoroutine runs the coroutine up to its first
    /// yield immediately. StartCoroutine needs this GameObject to be active, so a call made while
    /// it is inactive plays nothing.
    /// </summary>
    public void PlayEffects(Effects effects)
    {
        StartCoroutine(AudioEffects(effects));
    }

    /// <summary>
    /// Picks the clip for the given value and plays it once on effectsAudioSource. Calls can
    /// overlap, since PlayOneShot does not interrupt clips that are already playing.
    /// </summary>
    IEnumerator AudioEffects(Effects effects)
    {
        switch (effects)
        {
            case Effects.LOGIN_SOUND:
                effectsAudioSource.PlayOneShot(loginBtnClip);
                break;

            case Effects.WHEEL_STOP_TC:
                effectsAudioSource.PlayOneShot(wheel2Clip);
                break;
            case Effects.BET_PLACED_TC:
                effectsAudioSource.PlayOneShot(betPlacedTC);
                break;
            case Effects.COUNTDOWN_TC:
                effectsAudioSource.PlayOneShot(countDownTC);
                break;
            case Effects.INFO_BTN_TC:
                effectsAudioSource.PlayOneShot(infoPanelBtnTC);
                break;
            case Effects.GAME_BTN_TC:
                effectsAudioSource.PlayOneShot(gameBtnTC);
                break;
            case Effects.NO_MORE_BET_TC:
                effectsAudioSource.PlayOneShot(noMoreBetClipTC);
                break;
            case Effects.PLACE_BETS_TC:
                effectsAudioSource.PlayOneShot(placeYourBetTC);
                break;
            case Effects.NO_WIN_TC:
                effectsAudioSource.PlayOneShot(noWinClipTC);
                break;
            case Effects.WIN_TC:
                effectsAudioSource.PlayOneShot(winClipTC);
                break;
            case Effects.WHEEL_STOP_DC:
                effectsAudioSource.PlayOneShot(wheel2Clip);
                break;
            case Effects.BET_PLACED_DC:
                effectsAudioSource.PlayOneShot(betPlacedDC);
                break;
            case Effects.COUNTDOWN_DC:
                effectsAudioSource.PlayOneShot(countDownDC);
                break;
            case Effects.INFO_BTN_DC:
                effectsAudioSource.PlayOneShot(infoPanelBtnDC);
                break;
            case Effects.GAME_BTN_DC:
                effectsAudioSource.PlayOneShot(gameBtnDC);
                break;
            case Effects.NO_MORE_BET_DC:
                effectsAudioSource.PlayOneShot(noMoreBetClipDC);
                break;
            case Effects.PLACE_BETS_DC:
                effectsAudioSource.PlayOneShot(placeYourBetDC);
                break;
            case Effects.NO_WIN_DC:
                effectsAudioSource.PlayOneShot(noWinClipDC);
                break;
            case Effects.WIN_DC:
                effectsAudioSource.PlayOneShot(winClipDC);
                break;

            case Effects.BET_PLACED_JJ:
                effectsAudioSource.PlayOneShot(betPlacedJJ);
                break;
            case Effects.COUNTDOWN_JJ:
                effectsAudioSource.PlayOneShot(countDownJJ);
                break;
            case Effects.INFO_BTN_JJ:
                effectsAudioSource.PlayOneShot(infoPanelBtnJJ);
                break;
            case Effects.GAME_BTN_JJ:
                effectsAudioSource.PlayOneShot(gameBtnJJ);
                break;
            case Effects.NO_MORE_BET_JJ:
                effectsAudioSource.PlayOneShot(noMoreBetClipJJ);
                break;
            case Effects.PLACE_BETS_JJ:
                effectsAudioSource.PlayOneShot(placeYourBetJJ);
                break;
            case Effects.NO_WIN_JJ:
                effectsAudioSource.PlayOneShot(noWinClipJJ);
                break;
            case Effects.WIN_JJ:
                effectsAudioSource.PlayOneShot(winClipJJ);
                break;

            case Effects.BET_PLACED_SW:
                effectsAudioSource.PlayOneShot(betPlacedSW);
                break;
            case Effects.COUNTDOWN_SW:
                effectsAudioSource.PlayOneShot(countDownSW);
                break;
            case Effects.INFO_BTN_SW:
                effectsAudioSource.PlayOneShot(infoPanelBtnSW);
                break;
            case Effects.GAME_BTN_SW:
                effectsAudioSource.PlayOneShot(gameBtnSW);
                break;
            case Effects.NO_MORE_BET_SW:
                effectsAudioSource.PlayOneShot(noMoreBetClipSW);
                break;
            case Effects.PLACE_BETS_SW:
                effectsAudioSource.PlayOneShot(placeYourBetSW);
                break;
            case Effects.NO_WIN_SW:
                effectsAudioSource.PlayOneShot(noWinClipSW);
                break;
            case Effects.WIN_SW:
                effectsAudioSource.PlayOneShot(winClipSW);
                break;
            case Effects.COUNTDOWN_RT:
                break;
            case Effects.INFO_BTN_RT:
                effectsAudioSource.PlayOneShot(infoPanelBtnRT);
                break;
            case Effects.GAME_BTN_RT:
                effectsAudioSource.PlayOneShot(gameBtnRT);
                break;
            case Effects.NO_MORE_BET_RT:
                effectsAudioSource.PlayOneShot(noMoreBetClipRT);
                break;
            case Effects.PLACE_BETS_RT:
                effectsAudioSource.PlayOneShot(placeYourBetRT);
                break;
            // WIN_RT and NO_WIN_RT read winClipR and noWinClipR, whose names lack the T that the
            // other RT fields carry; search for these names when reassigning them.
            case Effects.WIN_RT:
                effectsAudioSource.PlayOneShot(winClipR);
                break;
            case Effects.NO_WIN_RT:
                effectsAudioSource.PlayOneShot(noWinClipR);
                break;


            // RED, BLACK and GREEN each play the clip field of the same name, and WHEEL_R plays
            // wheelClipRT.
            case Effects.RED://red
                effectsAudioSource.PlayOneShot(red);
                break;
            case Effects.BLACK://black
                effectsAudioSource.PlayOneShot(black);
                break;
            case Effects.GREEN://green
                effectsAudioSource.PlayOneShot(green);
                break;
            case Effects.WHEEL_R:
                effectsAudioSource.PlayOneShot(wheelClipRT);
                break;

            case Effects.FINAL_CHANCE:
                effectsAudioSource.PlayOneShot(finalChanceClip);
                break;
            case Effects.COIN_ANIMATION:
                effectsAudioSource.PlayOneShot(coinClip);
                break;
        }


        // This single yield ends the coroutine one frame later; all the playing has already
        // happened during the StartCoroutine call.
        yield return null;
    }

    /// <summary>
    /// Halts everything on both clip sources, including overlapping one-shots, but leaves
    /// wheelSpinSound running.
    /// </summary>
    public void StopSound()
    {
        effectsAudioSource.Stop();
        musicAudioSource.Stop();
    }

    /// <summary>
    /// Unlike PlayEffects, this plays synchronously with no coroutine. StopSound cuts these clips
    /// too, while Mute leaves this source untouched.
    /// </summary>
    public void PlayMusic(Music music)
    {

        switch (music)
        {
            case Music.GRP_BUTTON_JJ:
                musicAudioSource.PlayOneShot(grpButtonJJ);
                break;

            case Music.BUTTON_TC:
                musicAudioSource.PlayOneShot(buttonClipTC);
                break;
            case Music.BUTTON_DC:
                musicAudioSource.PlayOneShot(buttonClipDC);
                break;
            case Music.BUTTON_JJ:
                musicAudioSource.PlayOneShot(buttonClipJJ);
                break;
            case Music.BUTTON_SW:
                musicAudioSource.PlayOneShot(buttonClipSW);
                break;
            case Music.BUTTON_RT:
                musicAudioSource.PlayOneShot(buttonClipRT);
                break;

            case Music.CHIPS_TC:
                musicAudioSource.PlayOneShot(chipClipTC);
                break;
            case Music.CHIPS_DC:
                musicAudioSource.PlayOneShot(chipClipDC);
                break;
            case Music.CHIPS_JJ:
                musicAudioSource.PlayOneShot(chipClipJJ);
                break;
            case Music.CHIPS_SW:
                musicAudioSource.PlayOneShot(chipClipSW);
                break;
            case Music.CHIPS_RT:
                musicAudioSource.PlayOneShot(chipClipRT);
                break;

            case Music.UNDO_TC:
                musicAudioSource.PlayOneShot(undoClipTC);
                break;
            case Music.UNDO_DC:
                musicAudioSource.PlayOneShot(undoClipDC);
                break;
            case Music.UNDO_JJ:
                musicAudioSource.PlayOneShot(undoClipJJ);
                break;
            case Music.UNDO_SW:
                musicAudioSource.PlayOneShot(undoClipSW);
                break;
            case Music.UNDO_RT:
                break;
        }
    }

   

    /// <summary>
    /// There is no bounds check: index must run from 0 to numberClips.Length - 1, or the array
    /// access throws IndexOutOfRangeException. For example, with 10 elements, 9 is the last valid
    /// index.
    /// </summary>
    public void PlayNumberSounds(int index) {
		musicAudioSource.PlayOneShot(numberClips[index]);
	}
	
    /// <summary>
    /// Only effectsAudioSource's mute flag is written here, so clips from PlayMusic and
    /// PlayNumberSounds keep sounding. wheelSpinSound is stopped whichever value is passed.
    /// </summary>
    public void Mute(bool mute)
    {
        effectsAudioSource.mute = !mute;
        wheelSpinSound.Stop();
    }
   
}
