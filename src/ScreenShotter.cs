/*
 * Each space-bar press saves a PNG under Screenshots, named with a timestamp down to
 * ten-thousandths of a second.
 */
using System;
using UnityEngine;

public class ScreenShotter : MonoBehaviour
{
    private void TakeScreenshot() {
        ScreenCapture.CaptureScreenshot(string.Format("Screenshots/Screenshot{0}.png", DateTime.Now.ToString("yyyyMMddHHmmssffff")));
    }
    void Update()
    {
        if (Input.GetKeyDown("space")) TakeScreenshot();
    }
}
