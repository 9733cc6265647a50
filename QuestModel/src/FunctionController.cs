/*
 * Mirrors the Translator's functions A, B and C in a local dictionary and drives the
 * function-buttons panel. Start copies any functions already defined, AddFunction stores the
 * current program under a letter, and RemoveFunctionButton deletes the function opened last.
 * FunctionButtonOnClick records the open letter, swaps the main panel for the preview and redraws
 * that function with BlocksVisualizer. RefreshPanel enables only the buttons whose function exists
 * both in the Translator and locally, and collapses the panel when none do.
 */
using System.Collections.Generic;
using AlvaLor;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Class that controls functions. This class is responsible for adding new function or calling functions.
/// Functions are stored in dictionary <'letter'(String), program(int[][])>
/// </summary>
public class FunctionController : MonoBehaviour
{
    /// <summary>
    /// -1 means no function is open. FunctionButtonOnClick sets it, and RemoveFunctionButton needs
    /// it set before it can index letters.
    /// </summary>
    private int currentFunction = -1;
    private readonly int functionCount = 3;
    public CameraPreview cameraPreview;
    public GameObject mainPanel;
    public BlocksVisualizer visualizer;
    public GameObject functionButtons;
    public GameObject functionPreview;
    public Button[] buttons;
    public GameObject scannedVisPanel;
    public float scanVisPanelOffset = 100;
    /// <summary>
    /// Character position matches the buttons index, so buttons needs at least functionCount
    /// entries.
    /// </summary>
    private string letters = "ABC";
    private Dictionary<string, int[][]> functions;

    private void Start()
	{
		// initialize functions to null
		functions = new Dictionary<string, int[][]>();

		for (int i = 0; i < functionCount; i++)
		{
			functions.Add(letters[i].ToString(), null);      
		}

        // refresh functions panel
        bool areAnyFunctions = false;
        for (int i = 0; i < functionCount; i++)
        {
            string letter = letters[i].ToString();
            if (Singleton<Translator>.instance.isFunctionDefined(letter))
            {
                functions[letter] = Singleton<Translator>.instance.getFunction(letter);
                areAnyFunctions = true;
            }
        }
        // With nothing defined, the panel keeps whatever state the scene gives it.
        if (areAnyFunctions)
        {
            RefreshPanel();
            EnablePanel();
        }
	}

    public void EnablePanel()
    {
        functionButtons.gameObject.SetActive(true);
        RectTransform rect = scannedVisPanel.transform as RectTransform;
        Vector2 temp = rect.anchoredPosition;
        // Shifts the scanned-program panel right to make room for the buttons; RefreshPanel moves
        // it back to 0 when no button is active.
        temp.x = scanVisPanelOffset;
        rect.anchoredPosition = temp;
    }

	// refreshes the functions panel to have only buttons of added functions pressable
	private void RefreshPanel()
	{
        int buttonsActivated = 0;
		for (int i = 0; i < functionCount; i++)
        {
            string letter = letters[i].ToString();
            if (Singleton<Translator>.instance.isFunctionDefined(letter))
			{
                if (functions[letter] != null)
                {
                    buttons[i].interactable = true;
                    buttonsActivated++;
                }
                else
                {
                    buttons[i].interactable = false;
                }
			}
			else
			{
				buttons[i].interactable = false;
			}
		}

        // When no button is usable, the buttons are hidden and the scanned panel slides back to x
        // = 0.
        if (buttonsActivated == 0)
        {
            functionButtons.gameObject.SetActive(false);
            RectTransform rect = scannedVisPanel.transform as RectTransform;
            Vector2 temp = rect.anchoredPosition;
            temp.x = 0;
            rect.anchoredPosition = temp;
        }
    }

	// add new function
	public void AddFunction(string name)
	{
        if (Singleton<Translator>.instance.isFunctionDefined(name))
        {
            // Removing first lets a redefinition replace the existing function instead of adding
            // alongside it.
            Singleton<Translator>.instance.removeFunction(name);
        }

        Singleton<Translator>.instance.addFuncion(name, Singleton<Translator>.instance.Program);
		// Stores the same array reference that was passed to the Translator.
		functions[name] = Singleton<Translator>.instance.Program;
        RefreshPanel();
    }

    public void FunctionButtonOnClick(string name)
    {
        if (cameraPreview.isActiveAndEnabled)
        {
            // Closes an open camera preview through its cancel button's handlers.
            cameraPreview.cancelButton.onClick.Invoke();
        }

        // Index of the first character: "B" gives 1, and a name not in letters gives -1.
        currentFunction = letters.IndexOf(name[0]);
        mainPanel.gameObject.SetActive(false);
        functionPreview.gameObject.SetActive(true);

        showVisualization(name);

    }

    private void showVisualization(string name)
    {
        visualizer.gameObject.SetActive(true);
        visualizer.clearCurrentVisualization();
        // forceRebuild is set so the function is redrawn even when its hash equals the last
        // program shown.
        visualizer.visualizeProgram(functions[name], true);
    }

    public void RemoveFunctionButton()
    {
        string letter = letters[currentFunction].ToString();
        // Deletes only when the function exists both locally and in the Translator; otherwise only
        // the panel is refreshed.
        if (functions[letter] != null)
        {
            if (Singleton<Translator>.instance.isFunctionDefined(letter))
            {
                Singleton<Translator>.instance.removeFunction(letter);
                functions[letter] = null;
                currentFunction = -1;
            }
        }
        
        RefreshPanel();
    }
}
