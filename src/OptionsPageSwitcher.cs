using UnityEngine;

/// <summary>
/// OptionsPageSwitcher.cs
/// Switches the panes on the Options page.
/// </summary>
public class OptionsPageSwitcher : MonoBehaviour
{
	public Material checkboxOnMat, checkboxOffMat;	// The materials to show on checkboxes
	
	// Sounds page stuff
	private Color selectedTextColor;
	public TextMesh soundPageLabel;					// The label for the page
	public Renderer soundPageCheckbox;				// The checkbox for the page
	public GameObject soundPage;					// The page itself
	
	// Controls page stuff
	public TextMesh controlsPageLabel;				// The label for the page
	public Renderer controlsPageCheckbox;			// The checkbox for the page
	public GameObject controlsPage;					// The page itself
	
	/*******************************************
 	* FUNCTIONS - Control                      *
 	*******************************************/
	// Perform initializations
	private void Awake() 
	{
		selectedTextColor = soundPageLabel.color;
		SwitchToSoundPage();
	}
	
	/*******************************************
 	* FUNCTIONS - Pane switching               *
 	*******************************************/
	// Switch to the sounds page
	private void SwitchToSoundPage()
	{
		// Set the text
		soundPageLabel.color = selectedTextColor;
		
		// Set the checkbox
		soundPageCheckbox.material = checkboxOnMat;
		
		// Show the page
		soundPage.SetActive(true);
		
		// Reset the controls page stuff
		controlsPageLabel.color = Color.black;
		controlsPageCheckbox.material = checkboxOffMat;
		controlsPage.SetActive(false);
	}
	
	// Switch to the controls page
	private void SwitchToControlsPage()
	{
		// Set the text
		controlsPageLabel.color = selectedTextColor;
		
		// Set the checkbox
		controlsPageCheckbox.material = checkboxOnMat;
		
		// Show the page
		controlsPage.SetActive(true);
		
		// Reset the sounds page stuff
		soundPageLabel.color = Color.black;
		soundPageCheckbox.material = checkboxOffMat;
		soundPage.SetActive(false);
	}
}
