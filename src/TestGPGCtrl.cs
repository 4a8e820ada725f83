using UnityEngine;
using UnityEngine.SocialPlatforms;

public class TestGPGCtrl : MonoBehaviour {
    public bool isTest;
    public GameObject panel;
    public GameObject content;

    /// <summary>
    /// With isTest off, the object destroys itself on Awake, so this test panel and its handlers do
    /// not stay in the scene.
    /// </summary>
    void Awake() {
        if (!isTest)
            Destroy(gameObject);
    }

    public void OnHideBtn() {
        content.SetActive(!content.activeInHierarchy);
    }

    private int testAchievementValue = 0;
    public void OnTestAchievementBtn() {
        testAchievementValue++;
    }

    public void OnTestLeaderboardBtn() {
        
    }
}
