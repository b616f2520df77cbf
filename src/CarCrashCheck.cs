/*
 * Ends the round on the first collision with anything not named "Gass" or "Coins" by sending
 * GameOver to the ui object once; game_over keeps later hits from sending the message again.
 */
using System;
using System.Runtime.CompilerServices;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using UnityEngine;

[Serializable]
public class CarCrashCheck : MonoBehaviour
{
    public GameObject ui;

    public bool game_over;

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }

    public virtual void OnCollisionEnter(Collision coll)
    {
        Debug.Log("aaa");
        if (! game_over && ! coll.gameObject.name.Equals("Gass") && ! coll.gameObject.name.Equals("Coins"))
        {
            game_over = true;
            ui.SendMessage("GameOver");
        }
    }

    public virtual void Main()
    {
    }
}
