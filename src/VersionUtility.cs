/*
 * Compares dot-separated numeric version strings part by part and returns 1, -1 or 0. Missing
 * trailing parts count as zero, so 1.2 equals 1.2.0 and 1.2.1 is greater than 1.2.
 */
using UnityEngine;

public static class VersionUtility {
	public static int CompareVersions(string versionA, string versionB) {
		string[] splitA = versionA.Split ('.');
		string[] splitB = versionB.Split ('.');
		for (int i = 0; i < Mathf.Max(splitA.Length, splitB.Length); i++) {
			if (i < splitA.Length) {
				if (i < splitB.Length) {
					int a = int.Parse(splitA[i]);
					int b = int.Parse(splitB[i]);
					if (a > b)
						return 1;
					if (a < b)
						return -1;
				}
				else {
					if (int.Parse(splitA[i]) != 0)
						return 1;
				}
			}
			else {
				if (int.Parse(splitB[i]) != 0)
					return -1;
			}
		}
		return 0;
	}
}
