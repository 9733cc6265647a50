/*
 * MonoBehaviour declaring the state of a run over all levels: file names and translator and blocks
 * manager references per instance, plus static lists of level names and programs, a testing flag,
 * the current level and program, and counters shared across instances.
 */
using System.Collections.Generic;
using I2.Loc;
using UnityEngine;
using UnityEngine.SceneManagement;

public class TestAllLevels : MonoBehaviour {
	public string[] fileNames;
	
	private static string console = string.Empty;
	private static List<string> levelNames = new List<string>();
	private static List<string> levelPrograms = new List<string>();

	public static bool isTesting = false;
	public static string currentLevelName = null;
	public static int[][] currentProgram = null;
	private static int currentTestCaseNumber = 0;

	public static int passedTestsCounter = 0;

	private Translator translator;
	private BlocksManager blocksManager;

	private static LoadingSceneManager loadingSceneManager;
}
