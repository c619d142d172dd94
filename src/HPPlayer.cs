/*
 * Keeps the player's health as an integer that starts at 100. Each frame it redraws an "HP: n/100"
 * label and a fill bar from that value, and sets Dead on the parent WLSystem once health is zero
 * or below. It also plays step or jump sounds through the AudioService while movement input or
 * jump is active and a FirstPersonController was found.
 */
using calvolor.services;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;

/// <summary>
/// 플레이어 체력들을 초기화 시키고 데미지에 따라 피가 깍여
/// 0이 되었을 경우, 게임 오버가 되도록 함
/// </summary>
public class HPPlayer : MonoBehaviour
{
    private FirstPersonController _FPC;

    private int _hp;
    private WLSystem _dead;

    /*UI*/
    [SerializeField]
    private Image _hpBar;
    [SerializeField]
    private Text _hpText;

    [SerializeField]
    private AudioClip _stepSounds;

    [SerializeField]
    private AudioClip _jumpSounds;

    private float _currHP;
    void Start()
    {
        _FPC = GameObject.FindGameObjectWithTag("Player").GetComponent<FirstPersonController>();

        _dead = GetComponentInParent<WLSystem>();
        _hp = 100;

        _hpText.text = "HP: " + _hp + "/100";
    }

    void Update()
    {
       
        if (_FPC && (CnControls.CnInputManager.GetAxis("Horizontal") != 0 || CnControls.CnInputManager.GetAxis("Vertical") != 0))
        {
            ServiceManager.GetInstance().GetService<AudioService>().PlaySound(true, "Step", false, _stepSounds);
        }

        if (_FPC && CnControls.CnInputManager.GetButton("Jump"))
        {
            ServiceManager.GetInstance().GetService<AudioService>().PlaySound(true, "Jump", false, _jumpSounds);
        }

        _currHP = _hp;
        _hpText.text = "HP: " + _hp + "/100";
        // _currHP is a float, so this is not integer division: 75 gives 0.75, where int 75/100
        // would give 0.
        _hpBar.fillAmount = _currHP / 100;

        if (_hp <= 0)
        {
            // This stays set on every frame that HP is at or below zero, and nothing here clears
            // it.
            _dead.Dead = true;
        }

    }

    public int HP
    {
        get { return _hp; }
        set { _hp = value; }
    }

}
