/*
 * Acts as a timed pause before play: after _time seconds it loads the scene at build index 3.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using calvolor.services;

public class Loading : MonoBehaviour {
    [SerializeField]
    private float _time;
    private void Start() {
        StartCoroutine(StartLoading());
    }

    private IEnumerator StartLoading() {
        yield return new WaitForSeconds(_time);
        SceneManager.LoadScene(3);
    }
}
