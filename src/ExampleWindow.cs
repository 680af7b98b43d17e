/*
 * Shows an IMGUI button labelled "test" on each OnGUI pass; a press checks whether the game field
 * is set.
 */
using System;
using UnityEngine;


public class ExampleWindow : MonoBehaviour {

    private static void AddWindow()
    {
      
        Rect windowRect = new Rect(0, 0, 500, 500);
    }


    UnityEngine.Object game;
    private void OnGUI()
    {
        if (GUILayout.Button("test"))
        {
            if (game != null)
            {

            }
        }



    }

}
