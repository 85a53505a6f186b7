/// <summary>
/// State of the new-mail prompt (MailNewPrompt.sState): 0 closed, 1 open.
/// </summary>
public enum NewMail
{
	FALSE = 0,
	TRUE = 1,
}
