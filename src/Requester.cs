/*
 * Drives the customer at the counter through animator flags, typed speech and sounds, reacting to
 * events. TriggerTextByAnim starts GenerateText, which picks a random model, publishes it as the
 * manager's CurrentSelectedRequester and types the request letter by letter. REFRESH sends the
 * customer out and cancels typing, and TRIGGERENDTEXT types a reply. The day start and end events
 * set the StartingDay flag, and the end event also clears the text.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Requester : MonoBehaviour
{
    [SerializeField]
    private SimpleHelvetica simpleHelvetica;
    [SerializeField]
    private Material simpleHelveticaMaterialDefault;
    [SerializeField]
    private Material simpleHelveticaMaterialObject;
    [SerializeField]
    private float animTextTime = .5f;

    private RequestModel requesterModel;
    private string request = "";
    private int randomText = 1;

    [SerializeField] SourceSettings footStepSx = new SourceSettings();
    [SerializeField] SourceSettings footStepDx = new SourceSettings();

    [SerializeField] SourceSettings clientChatting = new SourceSettings();
    

    [SerializeField] private Animator animator;

    private void OnEnable()
    {
        T4EventManager.StartListening(T4EventsID.REFRESH, RefreshList);
        T4EventManager.StartListening(T4EventsID.TRIGGERSTARTDAY, TriggerStartingDayAnimation);
        T4EventManager.StartListening(T4EventsID.TRIGGERENDDAY, TriggerEndDayAnimation);
        T4EventManager.StartListening<string>(T4EventsID.TRIGGERENDTEXT, TriggerEndText);
    }

    private void OnDisable()
    {
        T4EventManager.StopListening(T4EventsID.REFRESH, RefreshList);
        T4EventManager.StopListening(T4EventsID.TRIGGERSTARTDAY, TriggerStartingDayAnimation);
        T4EventManager.StopListening(T4EventsID.TRIGGERENDDAY, TriggerEndDayAnimation);
        T4EventManager.StopListening<string>(T4EventsID.TRIGGERENDTEXT, TriggerEndText);
    }

    IEnumerator GenerateText()
    {
        // Blocks sending a request until the name or ID has been typed; this is set back to true
        // just before the closing line.
        RequestManager.Instance.CanSendRequest = false;

        animator.SetBool("GoOut", false);
        simpleHelvetica.Text = "";
        simpleHelvetica.GenerateText();
        // Draws from all RequestModels, not only the in-game ones, so the requester may ask for
        // something that DenyRequest scores as correctly denied.
        requesterModel = RequestManager.Instance.RequestModels[Random.Range(0, RequestManager.Instance.RequestModels.Count)];
        RequestManager.Instance.CurrentSelectedRequester = requesterModel;

        // Range with int bounds excludes the max, so this yields 0 (ask by name) or 1 (ask by ID).
        randomText = Random.Range(0, 2);
        Debug.Log(randomText);
        switch (randomText)
        {
            case 0:
                request = "Hi, I have lost my \n";
                break;
            case 1:
                request = "Hi, my object ID is \n";
                break;
        }
        foreach (char c in request)
        {
            AudioManager.Instance.SoundEffect(transform.position, clientChatting);
            // Float Range includes both ends, so each character waits between 0 and animTextTime
            // seconds; with 0.5, a 20-character line takes up to about 10 seconds.
            yield return new WaitForSeconds(Random.Range(0, animTextTime));
            simpleHelvetica.Text += c.ToString();
            simpleHelvetica.GenerateText();
        }
        switch (randomText)
        {
            case 0:
                request = requesterModel.Name + "\n";
                break;
            case 1:
                request =  requesterModel.ID + "\n";
                break;
        }
        for (int i = 0; i < request.Length; i++)
        {
            AudioManager.Instance.SoundEffect(transform.position, clientChatting);
            yield return new WaitForSeconds(Random.Range(0, animTextTime));
            simpleHelvetica.Text += request[i].ToString();
            simpleHelvetica.GenerateText();
            // After each regeneration the last child under simpleHelvetica gets the object
            // material, so the name or ID characters use a different material from the rest of the
            // line.
            simpleHelvetica.transform.GetChild(simpleHelvetica.transform.childCount - 1).GetComponent<MeshRenderer>().material = simpleHelveticaMaterialObject;
        }
        RequestManager.Instance.CanSendRequest = true;

        request = "could you please find it?";
        for (int i = 0; i < request.Length; i++)
        {
            AudioManager.Instance.SoundEffect(transform.position, clientChatting);
            yield return new WaitForSeconds(Random.Range(0, animTextTime));
            simpleHelvetica.Text += request[i].ToString();
            simpleHelvetica.GenerateText();
        }

    }

    /// <summary>
    /// Types the given reply, holds it for 0.2 seconds after the last character, then clears it.
    /// </summary>
    IEnumerator GenerateEndText(string text)
    {
        simpleHelvetica.Text = "";
        simpleHelvetica.GenerateText();

        request = text;

        foreach (char c in request)
        {
            AudioManager.Instance.SoundEffect(transform.position, clientChatting);
            yield return new WaitForSeconds(Random.Range(0, animTextTime));
            simpleHelvetica.Text += c.ToString();
            simpleHelvetica.GenerateText();
        }

        yield return new WaitForSeconds(.2f);
        simpleHelvetica.Text = "";
        simpleHelvetica.GenerateText();
    }

    public void TriggerTextByAnim()
    {
        StartCoroutine(GenerateText());
    }

    /// <summary>
    /// StopAllCoroutines cancels any typing in progress; ConfirmRequest and DenyRequest raise
    /// REFRESH before TRIGGERENDTEXT, so the reply starts after this stop.
    /// </summary>
    private void RefreshList()
    {
        StopAllCoroutines();
        animator.SetBool("GoOut", true);
        simpleHelvetica.Text = "";
        simpleHelvetica.GenerateText();
    }

    private void TriggerEndText(string text)
    {
        StartCoroutine(GenerateEndText(text));
    }

    private void TriggerStartingDayAnimation()
    {
        animator.SetBool("StartingDay", true);
    }

    private void TriggerEndDayAnimation()
    {
        animator.SetBool("StartingDay", false);
        StopAllCoroutines();
        simpleHelvetica.Text = "";
        simpleHelvetica.GenerateText();
    }

    /// <summary>
    /// Foot 0 plays footStepDx; any other value plays footStepSx.
    /// </summary>
    public void TriggerAudioFootstep(int foot)
    {
        if (foot == 0)
        {
            AudioManager.Instance.SoundEffect(transform.position, footStepDx);
        }
        else
        {
            AudioManager.Instance.SoundEffect(transform.position, footStepSx);
        }
    }


}
