/*
 * Manages three upgradable rat stats and a point balance kept in PlayerPrefs. Start loads the
 * stored values, falling back to the RatStats initial values, and works out each level from them.
 * Each upgrade spends points, raises the stat and its level, then refreshes the buttons, redraws
 * the view and saves the prefs, in that order. Back and Next switch between the stats panel and
 * the skins view.
 */
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine;

public class StatsControl : MonoBehaviour
{
    [SerializeField] private GameObject panel_stats;
    [SerializeField] private GameObject panel_skins;
    [SerializeField] private GameObject objs;
    
    [SerializeField] private Text text_stamina;
    [SerializeField] private Text text_accel_mult;
    [SerializeField] private Text text_jump;
    [SerializeField] private Text text_points;

    [SerializeField] private Button up_stamina_btn;
    [SerializeField] private Button up_accel_mult_btn;
    [SerializeField] private Button up_jump_btn;

    [SerializeField] private Image[] stamina_bars;
    [SerializeField] private Image[] accel_mult_bars;
    [SerializeField] private Image[] jump_bars;
    [SerializeField] private Color filled_color;

    // prefs
    private int points;
    private float accel_mult;
    private float jump;
    private float stamina;

    private int accel_mult_lvl;
    private int jump_lvl;
    private int stamina_lvl;

    /// <summary>
    /// Each upgrade costs two points. max_level caps every stat at four levels and is also the
    /// number of bars Reset recolors, so each bars array needs at least four entries.
    /// </summary>
    private int point_cost = 2;
    private int max_level = 4;

    private float accel_mult_inc = 0.5f;
    private float jump_inc = 2;
    private float stamina_inc = 0.5f;
    

    private void Start()
    {
        stamina = PlayerPrefs.GetFloat("Stamina", RatStats.init_stamina_time);
        accel_mult = PlayerPrefs.GetFloat("Accel_Mult", RatStats.init_accel_speed_mult);
        jump = PlayerPrefs.GetFloat("Jump", RatStats.init_jump_speed);
        points = PlayerPrefs.GetInt("Points", 0);

        // The level comes from truncating the division. For example, a stored stamina of initial
        // plus 1.0, with an increment of 0.5, gives level 2. A float just under that value
        // truncates one level lower.
        stamina_lvl = (int)((stamina - RatStats.init_stamina_time) / stamina_inc);
        accel_mult_lvl = (int)((accel_mult - RatStats.init_accel_speed_mult) / accel_mult_inc);
        jump_lvl = (int)((jump - RatStats.init_jump_speed) / jump_inc);

        CheckCanUpdate();
        UpdateView();
    }

    /// <summary>
    /// Writes defaults, including one point, to PlayerPrefs only. The fields and UI keep their old
    /// values until Start reads the prefs again.
    /// </summary>
    public void SetDefaults()
    {
        PlayerPrefs.SetFloat("Stamina", RatStats.init_stamina_time);
        PlayerPrefs.SetFloat("Accel_Mult", RatStats.init_accel_speed_mult);
        PlayerPrefs.SetFloat("Jump", RatStats.init_jump_speed);
        PlayerPrefs.SetInt("Points", 1);
    }

    public void SetPoints(int _points)
    {
        points =  points + 1;
        

        CheckCanUpdate();
        UpdateView();
        UpdatePrefs();
    }

    private void Update()
    {
        
    }

    public void UpdateStamina()
    {
        print("update stamina");

        // Without enough points the upgrade silently does nothing. The max_level cap is not
        // checked here; it is enforced only through button interactability set by CheckCanUpdate.
        if (points < point_cost)
            return;
        

        points -= point_cost;
        stamina = stamina + stamina_inc;
        stamina_lvl++;

        CheckCanUpdate();
        UpdateView();
        UpdatePrefs();
    }

    public void UpdateAccelMult()
    {
        print("update accel");

        if (points < point_cost)
            return;


        points -= point_cost;
        accel_mult = accel_mult + accel_mult_inc;
        accel_mult_lvl++;

        CheckCanUpdate();
        UpdateView();
        UpdatePrefs();
    }

    public void UpdateJump()
    {
        print("update jump");

        if (points < point_cost)
            return;


        points -= point_cost;
        jump = jump + jump_inc;
        jump_lvl++;

        CheckCanUpdate();
        UpdateView();
        UpdatePrefs();
    }

    public void Back()
    {
        // If the stats panel is showing, Back leaves for the Menu scene. Otherwise it restores the
        // stats panel from the skins view that Next opened.
        if(panel_stats.activeSelf)
            SceneManager.LoadSceneAsync("Menu");
        else
        {
            panel_stats.SetActive(true);
            objs.SetActive(false);
            panel_skins.SetActive(false);
        }
    }

    public void Next()
    {
        panel_stats.SetActive(false);
        panel_skins.SetActive(true);
        objs.SetActive(true);
    }

    public void Reset()
    {
        stamina = RatStats.init_stamina_time;
        accel_mult = RatStats.init_accel_speed_mult;
        jump = RatStats.init_jump_speed;

        stamina_lvl = 0;
        accel_mult_lvl = 0;
        jump_lvl = 0;
        points = 0;     
        
        // The bars are whitened here because UpdateView only paints the first level-count bars and
        // never clears any.
        for (int i = 0; i < max_level; i++)
        {
            stamina_bars[i].color = Color.white;
            accel_mult_bars[i].color = Color.white;
            jump_bars[i].color = Color.white;
        }        

        CheckCanUpdate();
        UpdateView();
        UpdatePrefs();
    }


    private void CheckCanUpdate()
    {
        // A button is enabled only when there are enough points and room to level up. For example,
        // with 3 points and stamina_lvl at 4, only stamina is disabled.
        bool flag = points >= point_cost;

        up_stamina_btn.interactable = flag && stamina_lvl < max_level;
        up_accel_mult_btn.interactable = flag && accel_mult_lvl < max_level;
        up_jump_btn.interactable = flag && jump_lvl < max_level;

    }

    private void UpdateView()
    {
        text_stamina.text = ""+stamina;
        text_accel_mult.text = "" + accel_mult;
        text_jump.text = "" + jump;
        text_points.text = "" + points;

           
        print("lvl: " + stamina_lvl +", "+ accel_mult_lvl);

        // Each level value indexes its bars array directly, so it must stay within that array's
        // length.
        for(int i = 0; i < stamina_lvl; i++)
            stamina_bars[i].color = filled_color;

        for (int i = 0; i < accel_mult_lvl; i++)
            accel_mult_bars[i].color = filled_color;

        for (int i = 0; i < jump_lvl; i++)
            jump_bars[i].color = filled_color;

        

    }

    private void UpdatePrefs()
    {
        // These keys match the ones read in Start, so the next Start rebuilds the same values and
        // levels.
        PlayerPrefs.SetFloat("Stamina", stamina);
        PlayerPrefs.SetFloat("Accel_Mult", accel_mult);
        PlayerPrefs.SetFloat("Jump", jump);
        PlayerPrefs.SetInt("Points", points);
    }
}
