using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows today's requests in the inspector-set rows, and hands the player's pick and answer to
/// RequestManager. The answer buttons do nothing until the visitor has finished asking.
/// </summary>
public class RequestList : MonoBehaviour
{
    /// <summary>
    /// One list row: the sprite's Image, with Texts for the name and the ID. Its button calls
    /// SelectRequest with the row's index.
    /// </summary>
    [Serializable]
    public class Row
    {
        public Image Image;
        public Text Name;
        public Text ID;
    }

    [SerializeField]
    private Row[] rows = new Row[] { };

    private void OnEnable()
    {
        T4EventManager.StartListening(T4EventsID.REFRESH, RefreshRows);
        T4EventManager.StartListening(T4EventsID.TRIGGERSTARTDAY, RefreshRows);
    }

    private void OnDisable()
    {
        T4EventManager.StopListening(T4EventsID.REFRESH, RefreshRows);
        T4EventManager.StopListening(T4EventsID.TRIGGERSTARTDAY, RefreshRows);
    }

    /// <summary>
    /// Row i shows request i; rows past the end of the list are hidden.
    /// </summary>
    private void RefreshRows()
    {
        var requests = RequestManager.Instance.InGameRequestModels;
        for (int i = 0; i < rows.Length; i++)
        {
            rows[i].Image.gameObject.SetActive(i < requests.Count);
            if (i < requests.Count)
            {
                rows[i].Image.sprite = requests[i].Sprite;
                rows[i].Name.text = requests[i].Name;
                rows[i].ID.text = requests[i].ID.ToString();
            }
        }
    }

    public void SelectRequest(int row)
    {
        RequestManager.Instance.CurrentSelectedRequest = RequestManager.Instance.InGameRequestModels[row];
    }

    public void Confirm()
    {
        if (RequestManager.Instance.CanSendRequest)
        {
            RequestManager.Instance.ConfirmRequest();
        }
    }

    public void Deny()
    {
        if (RequestManager.Instance.CanSendRequest)
        {
            RequestManager.Instance.DenyRequest();
        }
    }
}
