/*
 * Waits two seconds after the scene starts, then loads the menu scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadSc : MonoBehaviour
{
    IEnumerator Start()
    {
        yield return new WaitForSeconds(2f);

        SceneManager.LoadScene("MenuScene");
    }
}
