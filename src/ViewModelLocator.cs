/*
 * Groups scene and view-model references assigned in the Unity inspector.
 */
using UnityEngine;

public class ViewModelLocator : MonoBehaviour
{
	public MainScene Scene;
	public MainViewModel Main;
	public InGameCameraViewModel InGameCamera;
	public DialogViewModel Dialog;
	public PuzzleBase[] Puzzles;
}
