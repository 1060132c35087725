/*
 * Listens for notification clicks while enabled and opens a link named by the clicked
 * notification's "action" and "actioninfo" entries.
 */
using UnityEngine;
using System.Collections.Generic;


public class NativeNotificationListener : MonoBehaviour
{
    //The flag to see if the instance is found or not
    private static bool _instanceFound = false;
    public bool debug = true;

    void Awake()
    {
        NativeNotificationAgent.RetainGameObject( ref _instanceFound, gameObject, null );
    }

    private void OnEnable(){
        NativeNotificationAgent.OnNotificationClicked += OnNotificationClicked;
    }
    /// <summary>
    /// Unsubscribing here keeps the static event from calling a disabled or destroyed listener.
    /// </summary>
    private void OnDisable(){
        NativeNotificationAgent.OnNotificationClicked -= OnNotificationClicked;
    }

    private void OnNotificationClicked( Dictionary<string,string> notification ){
        // Dictionary indexing throws KeyNotFoundException when "action" is absent, and other
        // action values are ignored.
        if (notification ["action"] == "opengame") {
            Application.OpenURL ("market://details?id=" + notification ["actioninfo"]);
        } else if(notification ["action"] == "openurl") {
            Application.OpenURL (notification ["actioninfo"]);

        }
    }
}
