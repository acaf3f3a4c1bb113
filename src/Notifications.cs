/*
 * Schedules notifications at 17:00 on Friday, Saturday and Sunday. Set clears existing ones
 * through Init, then gives each day its next date and id 0, 1 or 2.
 */
using UnityEngine;
using System;

public static class Notifications
{
    private static readonly int targetHour = 17;
    private static readonly string defaultTitle = "Stop dreaming ...";
    private static readonly string defaultMessage = "... and start winning!";

    public static void Init()
    {
        NotificationsAndroid.Init();
        NotificationsAndroid.ClearAll(true);
    }

    public static void Set()
    {
        Init();
        CreateNotificationNextWeekday(DayOfWeek.Friday, targetHour);
        CreateNotificationNextWeekday(DayOfWeek.Saturday, targetHour, 1);
        CreateNotificationNextWeekday(DayOfWeek.Sunday, targetHour, 2);
    }

    private static void CreateNotificationNextWeekday(DayOfWeek day, int hour, int id = 0)
    {
        DateTime dateTime = NearestDay(day, hour);
        // Times under 12 hours ahead, including today's already passed 17:00, move a week later;
        // Friday at 10:00 is 7 hours away, so next Friday is used.
        if((dateTime - DateTime.Now).TotalHours < 12)
            dateTime = dateTime.AddDays(7);

        CreateNotification(dateTime, defaultTitle, defaultMessage, id);
    }

    private static void CreateNotification(DateTime date, string title, string message, int id = 0)
    {
        // 604800000 ms is seven days, so each notification repeats weekly.
        NotificationsAndroid.SetRepeatingNotification(id, date, 604800000L, "Wanna race?", title, message);
    }

    //compute next DayOfWeek at specific time
    private static DateTime NearestDay(DayOfWeek dayOfWeek, int hour)
    {
        DateTime now = DateTime.Now;
        // Sunday is 0, so going from Saturday to Friday gives -1, which wraps to 6 days.
        int diff = dayOfWeek - now.DayOfWeek;
        if (diff < 0)
            diff += 7;
        DateTime resultDay = now.AddDays(diff);
        return new DateTime(resultDay.Year, resultDay.Month, resultDay.Day, hour, 0, 0, 0, resultDay.Kind);
    }
}
