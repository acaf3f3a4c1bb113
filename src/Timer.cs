/*
 * Race clock. Run, Stop and Reset switch the component's enabled flag, so Update advances the
 * static time only while the clock is running, and each frame writes the time to the TextMesh
 * taken from UIControl. FormatTime can also be used on its own to print any time given in seconds.
 */
using UnityEngine;
using System.Text;

public class Timer : MonoBehaviour
{
    public static Timer instance;
    /// <summary>
    /// Static, so every reader shares the value and it outlives the instance; Awake sets it to
    /// zero.
    /// </summary>
    public static float time;
    static StringBuilder builder = new StringBuilder(10);

    TextMesh display;

    void Awake()
    {
        instance = this;

        display = UIControl.instance.timeDisplay;
        time = 0;
        UpdateDisplay();
        // Starts disabled, so the clock stands at zero until Run is called.
        enabled = false;
    }

    void OnDestroy()
    {
        instance = null;

    }

    public void Run()
    {
        enabled = true;

    }
    public void Stop()
    {
        enabled = false;
    }
    public void Reset()
    {
        enabled = false;
        time = 0;
    }


    void Update()
    {
        // Advances at 1.3/1.5 of real time, so 1.5 s of real time adds 1.3 s.
        time += Time.deltaTime * 1.3f / 1.5f;

        UpdateDisplay();
    }

    void UpdateDisplay()
    {
        display.text = FormatTime(time);
    }
    #region static API
    public static string FormatTime(float timeToFormat)
    {
        // Truncates to hundredths. Example: 83.456 s gives 8345, which is 1 minute, 23 seconds and
        // 45 hundredths, printed as 01:23:45; each field below 10 gets a leading zero.
        int hundredths = (int)(timeToFormat * 100);
        builder.Clear();
        if (hundredths < 360000)
        {
            int minutes = hundredths / 6000;
            hundredths %= 6000;
            int seconds = hundredths / 100;
            hundredths %= 100;

            if (minutes > 9)
            {
                builder.Append(minutes);
            }
            else
            {
                builder.Append(0).Append(minutes);
            }
            builder.Append(':');
            if (seconds > 9)
            {
                builder.Append(seconds);
            }
            else
            {
                builder.Append(0).Append(seconds);
            }
            builder.Append(':');
            if (hundredths > 9)
            {
                builder.Append(hundredths);
            }
            else
            {
                builder.Append(0).Append(hundredths);
            }

            return builder.ToString();


        }
        // From one hour (360000 hundredths) upward an hours field is added, so 3725.5 s prints as
        // 01:02:05:50.
        int hours = hundredths / 360000;
        hundredths %= 360000;
        int readableMins = hundredths / 6000;
        hundredths %= 6000;
        int readableSeconds = hundredths / 100;
        hundredths %= 100;

        return builder.AppendFormat("{0:00}:{1:00}:{2:00}:{3:00}", hours, readableMins, readableSeconds, hundredths).ToString();


    }
    #endregion
}
