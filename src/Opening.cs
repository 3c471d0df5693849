/*
 * Loads saved data on wake; the next button resets and saves that data, then fades to the main
 * scene.
 */
using UnityEngine;

public class Opening : MonoBehaviour
{
    [SerializeField]
    private Transition transition;

    public void Awake()
    {
        DataModel.Instance.Load();
    }

    public void OnNextButtonClicked()
    {
        DataModel.Instance.Initialize();
        DataModel.Instance.Save();
        StartCoroutine(transition.FadeOut("Main", new Color32(), 16));
    }
}
