/*
 * Shows a per-level tutorial once. Awake reads the tut_ flag for ind_level. If it is 0, Awake
 * freezes the rat and timer and shows the first tutorial object; otherwise play is enabled at
 * once.
 */
using UnityEngine;
using UnityEngine.UI;

public class Tutorial : MonoBehaviour
{
    [SerializeField]
    private GameObject[] tuts;
    private NewTimer timer;
    [SerializeField]
    private Rat rat;
    [SerializeField]
    private int ind_level;

    private int ind_tut;

    private void Awake()
    {
        int val = PlayerPrefs.GetInt("tut_" + ind_level);

        rat = FindObjectOfType<Rat>();
        timer = FindObjectOfType<NewTimer>();

        if (val == 0)
        {
            ind_tut = 0;
            
            SetReady(false);
            NextTutorial();
        }
        else
        {
            SetReady(true);
        }
    }

    void Start()
    {
        
    }

    
    void Update()
    {
        
    }

    public void NextTutorial()
    {
        foreach (GameObject obj in tuts)
            obj.SetActive(false);

        // Only one object is visible at a time. With three objects, calls one to three show
        // indices 0 to 2, and the fourth call completes, saving the flag and enabling play.
        if (ind_tut < tuts.Length)
            tuts[ind_tut].SetActive(true);
        else
            Complete();

        ind_tut++;

        
    }

    private void SetReady(bool ready)
    {
        rat.is_disabled = !ready;
        timer.ready = ready;
    }

    private void Complete()
    {
        PlayerPrefs.SetInt("tut_" + ind_level, 1);
        SetReady(true);
    }

}
