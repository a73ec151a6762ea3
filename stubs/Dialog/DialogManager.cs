// Stand-in for the native dialog plugin: prints the yes/no dialog and keeps its callback until the host answers.
using System;

public class DialogManager
{
    public static DialogManager Instance { get; } = new DialogManager();

    string decideLabel, cancelLabel;
    Action<bool> pending;

    public void SetLabel(string decide, string cancel, string close)
    {
        decideLabel = decide;
        cancelLabel = cancel;
    }

    public void ShowSelectDialog(string msg, Action<bool> del)
    {
        Console.WriteLine("dialog: " + msg + " [" + decideLabel + "/" + cancelLabel + "]");
        pending = del;
    }

    /// <summary>The host taps a button of the open dialog; false when no dialog is open.</summary>
    public bool Answer(bool result)
    {
        if (pending == null) return false;
        Action<bool> callback = pending;
        pending = null;
        callback(result);
        return true;
    }
}
