/*
 * Tracks which post-tutorial steps are done, stored as comma-separated step names under one key in
 * the POST_TUTORIAL key-value storage. Init must run first, because it creates the storage handle
 * and the step list that every other method uses. CompleteStep adds a step only once and rewrites
 * the whole string. Reset empties both the stored string and the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public class PostTutorialState {
	private const string COMPLETED_STEPS = "COMPLETED_STEPS";
	
	public enum Step {
		GetFirstGachaHero,
		GetSecondGachaHero,
		/// <summary>
		/// Returned by ParseStep for names that do not parse, so that such entries are dropped
		/// while loading.
		/// </summary>
		_PARSE_ERROR
	}
	
	
	/// <summary>
	/// While true, IsStepCompleted reports every step as done, so CompleteStep saves nothing.
	/// </summary>
	private static bool skipPostTutorial = false;
	
	private static KeyValueStorage postTutorialKVS;
	private static List<Step> completedSteps;
	
	
	public static void Init() {
		postTutorialKVS = KeyValueStorage.Instance(KeyValueStorage.Storage.POST_TUTORIAL);
		LoadCompletedSteps(postTutorialKVS.GetValue<string>(COMPLETED_STEPS, null));
	}
	
	private static void LoadCompletedSteps(string completedStepsString) {
		completedSteps = new List<Step>();
		if (String.IsNullOrEmpty(completedStepsString)) return;
		// Example: "GetFirstGachaHero,Bogus" loads only GetFirstGachaHero; an empty or missing
		// value leaves the list empty.
		string[] completedStepsArray = completedStepsString.Split(',');
		
		foreach (string step in completedStepsArray) {
			Step s = ParseStep(step);
			if (s != Step._PARSE_ERROR) {
				completedSteps.Add(s);
			}
		}
	}
	
	private static Step ParseStep(string step) {
		Enum resultStep = ParseUtility.ParseEnum(typeof(Step), step);
        if (resultStep != null)
			return (Step)resultStep;
		return Step._PARSE_ERROR;
	}

	public static bool IsStepCompleted(Step step) {
		if (skipPostTutorial) return true;
		
		if (completedSteps.IndexOf(step) > -1)
			return true;
		return false;
	}
	
	public static void CompleteStep(Step step) {
		if (IsStepCompleted(step)) return;
		
		completedSteps.Add(step);
		SaveCompletedSteps();
	}
	
	private static void SaveCompletedSteps() {
		List<string> completedStepsNames = new List<string>();
		foreach (Step s in completedSteps) {
			completedStepsNames.Add(s.ToString());
		}
		string completedPostTutorialStringValue = String.Join(",", completedStepsNames.ToArray());
		postTutorialKVS.SetValue<string>(COMPLETED_STEPS, completedPostTutorialStringValue);
	}
	
	public static void Reset() {
		postTutorialKVS.SetValue<string>(COMPLETED_STEPS, String.Empty);
		completedSteps.Clear();
	}
}
