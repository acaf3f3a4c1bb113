/// <summary>
/// A pane or popup that EscapeButtonHandler closes when the back button is pressed.
/// </summary>
public interface IEscapeBackable
{
	void EscapeButtonAction();
}
