using UnityEngine;
using UnityEngine.SceneManagement;
public class FinalScene : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void OnButtonMenu()
    {
        // Loads the scene at build index 0, whatever scene that is in the build list.
        SceneManager.LoadScene(0);
    }

}
