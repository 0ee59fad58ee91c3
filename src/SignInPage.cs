/*
 * Holds the most recently awakened SignInPage in a static instance field.
 */
using UnityEngine;

public class SignInPage : MonoBehaviour
{
    public static SignInPage instance;

    void Awake()
    {
        instance = this;
    }

    public void OnCallBackSignWithGoogle()
    {

    }
}
