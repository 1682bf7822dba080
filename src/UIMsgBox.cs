using UnityEngine;

/// <summary>
/// A message box: a click on one of its buttons closes it and calls back with that button.
/// </summary>
public class UIMsgBox : MonoBehaviour
{
    public enum Style
    {
        JustConfirm,
        ConfirmAndCancel,
    }

    public enum ClickIndex
    {
        Confirm,
        Cancel,
    }

    public delegate void UIMsgBoxCallback(ClickIndex index);

    public UILabel titleLabel;
    public UILabel messageLabel;
    public GameObject confirmBtn;
    public GameObject cancelBtn;

    private UIMsgBoxCallback mCallback;

    /// <summary>
    /// The Cancel button shows only for ConfirmAndCancel.
    /// </summary>
    public void Show(string title, string message, Style style, UIMsgBoxCallback callback)
    {
        titleLabel.text = title;
        messageLabel.text = message;
        cancelBtn.SetActive(style == Style.ConfirmAndCancel);
        mCallback = callback;
        UIEventListener.Get(confirmBtn).onClick = OnConfirmBtnClicked;
        UIEventListener.Get(cancelBtn).onClick = OnCancelBtnClicked;
    }

    private void OnConfirmBtnClicked(GameObject obj)
    {
        Close(ClickIndex.Confirm);
    }

    private void OnCancelBtnClicked(GameObject obj)
    {
        Close(ClickIndex.Cancel);
    }

    private void Close(ClickIndex index)
    {
        Destroy(gameObject);
        if (mCallback != null)
        {
            mCallback(index);
        }
    }
}
