/// <summary>
/// The button that closed a ConfirmationDialog.
/// </summary>
public enum ConfirmationDialogResult
{
    OK,
    Cancel,
}
