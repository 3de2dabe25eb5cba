using UnityEngine;
using UnityEngine.Cloud.Analytics;

public class CloudAnalytics : MonoBehaviour {


	// Use this for initialization
	void Start () {
		// Starts the analytics SDK once, when this component's Start runs.
		UnityAnalytics.StartSDK ("YOUR_ANALYTICS_PROJECT_ID");
	}
}
