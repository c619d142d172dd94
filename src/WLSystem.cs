/*
 * Tracks whether the round ended in a win or a death, and Gameover is true once either flag is
 * set. Start clears both flags and restores Time.timeScale. CheckDead sets Dead and shows the lose
 * text when the rat reports is_dead.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


[RequireComponent(typeof(PanelScript))]
public class WLSystem : MonoBehaviour
{
    public Rat rat;

    private PanelScript _ps;
    
    public Text _win_text;
    public Text _loseText;

    private EventSystem _es;

    private bool _dead;
    private bool _win;
    private bool _oneTime;
    

    // Start is called before the first frame update
    void Start()
    {
        
        _dead = false;
        _win = false;
        _es = GetComponent<EventSystem>();
        

        _ps = GetComponent<PanelScript>();
        _oneTime = true;

        // timeScale is global and survives scene loads, so setting it to 1 here undoes any earlier
        // pause.
        Time.timeScale = 1;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void CheckDead()
    {
        if(rat.is_dead == true)
        {
            Dead = true;
            _loseText.text = "You lose";
        }

    }

    public bool Dead
    {
        get { return _dead; }
        set { _dead = value; }
    }

    public bool Win
    {
        get { return _win; }
        set { _win = value; }
    }
    
    public bool Gameover
    {
        get { return (_win == true || _dead == true); }
    }
}
