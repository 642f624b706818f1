/*
 * Captures the screen to a PNG in the app's persistent data folder. Outside the editor, it then
 * opens the Android share chooser with that image, a message and a subject. ButtonShare starts
 * ShareScreenshot only when no capture is running; isProcessing stays set for the whole coroutine.
 */
using System;
using System.Collections;
using System.IO;
using UnityEngine;

public class Share : MonoBehaviour
{
    private bool isProcessing;

    private string shareText = "Come on and beat me!\n";
    private string gameLink = "Download the game on play store at \nhttps://play.google.com/store/apps/details?id=com.BrisavioGames.ColorDash";
    private string subject = "Color Dash";

    public void ButtonShare()
    {
        if (!isProcessing)
            StartCoroutine(ShareScreenshot());
    }

    public IEnumerator ShareScreenshot()
    {
        isProcessing = true;

        // Reading pixels is only valid once the frame has finished rendering, so the capture waits
        // for the end of the frame.
        yield return new WaitForEndOfFrame();

        Texture2D screenTexture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, true);
        screenTexture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        screenTexture.Apply();

        byte[] dataToSave = screenTexture.EncodeToPNG();
        Destroy(screenTexture);

        // The file is named after the local time to the second, so two shares in the same second
        // write to the same file.
        string destination = Path.Combine(Application.persistentDataPath, System.DateTime.Now.ToString("yyyy-MM-dd-HHmmss") + ".png");

        File.WriteAllBytes(destination, dataToSave);

        // The Android bridge calls run in every non-editor build, so this path expects an Android
        // player.
        if (!Application.isEditor)
        {
            AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
            AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");

            intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));

            AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
            AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", "file://" + destination);
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);

            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), shareText + gameLink);
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), subject);

            intentObject.Call<AndroidJavaObject>("setType", "image/png");

            AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");

            AndroidJavaObject jChooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", intentObject, "ShareTest");
            currentActivity.Call("startActivity", jChooser);
        }

        isProcessing = false;
    }

}
