/*
 * Reschedules iOS local reminders on start and on every pause or resume: all pending ones are
 * cancelled, then seven are set between 1 and 35 days ahead, each carrying a translated text with
 * the app name filled in.
 */
using UnityEngine;
using UnityEngine.iOS;

public class IOSLocalNotif : MonoBehaviour
{
 
	void OnApplicationPause(bool pauseStatus)
	{
		createNotifs(); 
	}


 	void Awake ()
    {
		createNotifs(); 
	}


    public void createNotifs()
    {
		string appName = TextManager.translate["app_name"]; 
        string[] texts = { TextManager.translate["res_notif_1"].Replace("%1s", appName), TextManager.translate["res_notif_2"].Replace("%1s", appName), TextManager.translate["res_notif_3"].Replace("%1s", appName), TextManager.translate["res_notif_4"].Replace("%1s", appName) };
        int[] days = { 1, 3, 7, 14, 21,28,35 };


        NotificationServices.CancelAllLocalNotifications();
        for (int i = 0; i < days.Length; i++)
        {
            int day = days[i];
			// Texts cycle through the four messages, so the fifth date, 21 days, gets texts[0]
			// again.
			string text = texts[i % texts.Length];     
			LocalNotification notif = new LocalNotification();
			notif.fireDate = System.DateTime.Now.AddDays(day);
			notif.alertBody = text;
			NotificationServices.ScheduleLocalNotification(notif);
		}
    }
}
