namespace MarkLight.Examples.UI
{
    // A root view that hosts examples about the available UI elements and also takes care of initializing the different views that are shown from the main menu view.
	public class UIExamples : View
	{
	}
}
