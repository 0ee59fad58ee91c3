/*
 * Static access to persisted settings and progress through PlayerPrefs, plus fixed per-spinner
 * speed tables. Each value has a getter returning a default when the key is absent and a setter
 * writing it back; per-spinner keys are built by inserting the spinner number into a key string.
 * GetSpeed gives a movement force multiplier for a given spinner, while GetSwipeSpeed looks up the
 * currently selected one. The class derives from MonoBehaviour but holds no instance state.
 */
using UnityEngine;

public class GameData : MonoBehaviour
{
    /// <summary>
    /// Pool of display names; it contains a duplicate, so picking from it can repeat a name.
    /// </summary>
    public static string[] names = new string[] {"Aakaar", "Avinashi", "Aparna", "Badari", "Baisakhi", "Basmati", "Bhaargavi",
        "Deepa","James","Mr Jak", "Matthew","John","Michael","Ethan","Noah","Angel","Jacob","Ryan","Nicholas","Gavin",
        "Alexander","Emily","Abigail","Chloe","Isabella","Jacob","Deepanjali" ,"Amrit","Fateh","Farhat","Faiz","Fadwa","Ekbal","Jamshed",
        "Kareem","Muzaffar","Raam","Bux","Guest-0-52-1","Guest-2-6-55","Guest-5-8-3-222","Guest000085","Waheed","Uthman","Usman"};
    /// <summary>
    /// Key is built as Spinner, the number, then Speed, so spinner 3 reads Spinner3Speed; defaults
    /// to 1.
    /// </summary>
    public static int GetCurrentSpinnerSpeed(int spinner)
    {
        return PlayerPrefs.GetInt("Spinner"+ spinner + "Speed", 1);
    }
    /// <summary>
    /// Same key pattern with Grease, also defaulting to 1.
    /// </summary>
    public static int GetCurrentSpinnerGrease(int spinner)
    {
        return PlayerPrefs.GetInt("Spinner" + spinner + "Grease", 1);
    }
    public static void SetCurrentSpinnerGrease(int spinner, int val)
    {
        PlayerPrefs.SetInt("Spinner" + spinner + "Grease", val);
    }
    public static void SetCurrentSpinnerSpeed(int spinner, int val)
    {
        PlayerPrefs.SetInt("Spinner" + spinner + "Speed", val);
    }
    /// <summary>
    /// Maps spinner numbers 1 to 11 to a rising multiplier; for example 4 gives 2.0. Any other
    /// number, including 0 or 12, keeps the starting value of 1.
    /// </summary>
    public static float GetSpeed(int spinnerNo)
    {
        var forwardSpeed = 1f;
        switch (spinnerNo)
        {
            case 1:
                forwardSpeed = 1;
                break;
            case 2:
                forwardSpeed = 1.2f;
                break;
            case 3:
                forwardSpeed = 1.5f;
                break;
            case 4:
                forwardSpeed = 2f;
                break;
            case 5:
                forwardSpeed = 2.2f;
                break;
            case 6:
                forwardSpeed = 2.4f;
                break;
            case 7:
                forwardSpeed = 2.6f;
                break;
            case 8:
                forwardSpeed = 2.7f;
                break;
            case 9:
                forwardSpeed = 2.8f;
                break;



            case 10:
                forwardSpeed = 2.9f;
                break;
            case 11:
                forwardSpeed = 3;
                break;
            default:
                break;

        }
        return forwardSpeed;
    }
    /// <summary>
    /// Only the exact string Off disables sound; a missing key reads as empty and counts as on.
    /// </summary>
    public static bool IsSoundOn()
    {
        if (PlayerPrefs.GetString("Sound") == "Off")
        {
            return false;
        }
        else
        {
            return true;
        }
    }
    /// <summary>
    /// Same rule as sound, applied to the Music key.
    /// </summary>
    public static bool IsMusicOn()
    {
        if (PlayerPrefs.GetString("Music") == "Off")
        {
            return false;
        }
        else
        {
            return true;
        }
    }
    /// <summary>
    /// Stores the string verbatim; only Off is treated as off by the getter.
    /// </summary>
    public static void SetSoundTo(string val)
    {
        PlayerPrefs.SetString("Sound", val);
    }
    public static void SetMusicTo(string val)
    {
        PlayerPrefs.SetString("Music", val);
    }
    /// <summary>
    /// Mode defaults to 1 when never set.
    /// </summary>
    public static int GetMode()
    {
        return PlayerPrefs.GetInt("Mode", 1);
    }
    public static void SetMode(int val)
    {
        PlayerPrefs.SetInt("Mode", val);
    }
    /// <summary>
    /// Defaults to spinner 1, which IsSpinnerUnlock treats as always unlocked.
    /// </summary>
    public static int GetSelectedSpinnerNo()
    {
        
        return PlayerPrefs.GetInt("SelectedSpinner", 1);
    }
    public static void SetSelectedSpinnerNo(int no)
    {
        PlayerPrefs.SetInt("SelectedSpinner", no);
    }
    /// <summary>
    /// Spinner 1 needs no stored key; others need the exact string true, so any other stored value
    /// reads as locked.
    /// </summary>
    public static bool IsSpinnerUnlock(int spinnerNo)
    {
        if(spinnerNo==1)
        {
            return true;
        }
        if (PlayerPrefs.GetString("IsSpinner" + spinnerNo + "Unlock") == "true")
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    public static void SetIsSpinnerUnlockTo(int spinnerNo, string val)
    {
        PlayerPrefs.SetString("IsSpinner" + spinnerNo + "Unlock", val);
    }
    public static void SetCoins(int val)
    {
        PlayerPrefs.SetInt("Coins", val);
    }
    /// <summary>
    /// With no stored value the coin balance starts at 500.
    /// </summary>
    public static int GetCoins()
    {
        return PlayerPrefs.GetInt("Coins",500);
    }
    public static int GetXType()
    {
        return PlayerPrefs.GetInt("XType",1);
    }
    public static void SetXType(int val)
    {
        PlayerPrefs.SetInt("XType", val);
    }
    /// <summary>
    /// Defaults differ: best spin starts at 10, best size at 1.
    /// </summary>
    public static int GetBestSpin()
    {
        return PlayerPrefs.GetInt("BestSpin", 10);
    }
    public static void SetBestSpin(int val)
    {
        PlayerPrefs.SetInt("BestSpin", val);
    }
    public static int GetBestSize()
    {
        return PlayerPrefs.GetInt("BestSize", 1);
    }
    public static void SetBestSize(int val)
    {
        PlayerPrefs.SetInt("BestSize", val);
    }
    /// <summary>
    /// Unlike GetSpeed, this reads the selected spinner itself; for example spinner 9 gives 800.
    /// Unknown numbers return 1000, above spinner 10's 900 but below spinner 11's 1200.
    /// </summary>
    public static int GetSwipeSpeed()
    {
        switch (GetSelectedSpinnerNo())
        {
            case 1:
                return 100;
            case 2:
                return 150;
            case 3:
                return 200;
            case 4:
                return 250;
            case 5:
                return 300;
            case 6:
                return 400;
            case 7:
                return 450;
            case 8:
                return 500;
            case 9:
                return 800;
            case 10:
                return 900;
            case 11:
                return 1200;
            default:
                return 1000;
        }
    }

}
