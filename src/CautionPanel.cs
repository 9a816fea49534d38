/// <summary>
/// Confirmation for risky actions; it differs from ConfirmationPanel only in its look.
/// </summary>
public class CautionPanel : ConfirmationPanel
{
}
