/*
 * Shows a message over the pizza kitchen's intercom for some seconds.
 */
using System.Collections;
using LanleTix;
using UnityEngine;

public class PizzaIntercomNotice : TemporalSingleton<PizzaIntercomNotice>
{
    public string CurrentMessage { get; private set; }

    public void ShowMessage(string messageKey, float duration)
    {
        // Stopping the running display first lets a new message replace the old one with a fresh
        // timer, so an earlier timer cannot clear the new message.
        StopAllCoroutines();
        StartCoroutine(ShowFor(messageKey, duration));
    }

    private IEnumerator ShowFor(string messageKey, float duration)
    {
        CurrentMessage = messageKey;
        yield return new WaitForSeconds(duration);
        CurrentMessage = null;
    }
}
