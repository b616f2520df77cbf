/*
 * Wraps an Android Java object that loads and shows a full-screen ad. Awake stores the component
 * in a static field, creates the Java object and asks it to load an ad for the unit id in
 * InterUnit_Id. ShowAdd displays the ad only if the Java side reports it has loaded. Game_GUI
 * reaches ShowAdd through SendMessage on its own GameObject, so this component must sit on that
 * same object.
 */
using System;
using System.Runtime.CompilerServices;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using UnityEngine;

[Serializable]
public class AdmobInterstitial : MonoBehaviour
{
    [NonSerialized]
    static AdmobInterstitial s_Controller;

    [NonSerialized]
    static AndroidJavaObject jo;

    [NonSerialized]
    static int iTime;

    public bool bol_;

    public AdmobInterstitial()
    {
        bol_ = true;
    }

    [NonSerialized]
    public static string InterUnit_Id = "YOUR_INTERSTITIAL_AD_UNIT_ID";

    public virtual void Awake()
    {
        s_Controller = this;
        jo = new AndroidJavaObject("com.example.googleplayplugin.playads",
                                   new object[] {
                                       
                                   });
        jo.Call("playintads",
                new object[] {
                    InterUnit_Id
                });
    }

    public virtual void ShowAdd()
    {
        // Checking the load state first means an early call does nothing on this side instead of
        // asking for an ad that is not ready.
        if (jo.Call<bool>("isInterstitialLoaded",
                          new object[] {
                              
                          }))
        { jo.Call("displayInterstitial",
                  new object[] {
                      
                  }); }
    }
}
