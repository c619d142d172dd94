using UnityEngine;
using UnityEngine.UI;
using calvolor.services;

/// <summary>
/// 몬스터의 체력들을 초기화시키고 데미지에 따라 피가 깍여 
/// 0이 되었을 경우,실행한다
/// </summary>
public class HPEnemy : MonoBehaviour
{
    private int _hp;

    [SerializeField]
    private bool _enemy;
    //적의 수색 범위
    [SerializeField]
    private GameObject _enemySphere; 

    /*UI*/
    private float _currHP;
    private EventSystem _countWin;
    private Animator _animator; //적의 애니메이션
    private AI _ai;             //적의 추격정보
    private UnityEngine.AI.NavMeshAgent _nav;     // 적의 이동 정보

    void Start()
    {
        _animator = GetComponentInChildren<Animator>();
        _nav = GetComponent<UnityEngine.AI.NavMeshAgent>();
        _ai = GetComponent<AI>();
        _countWin = GetComponentInParent<EventSystem>();

        _hp = 100; //초기화

        _nav.enabled = true;
        _ai.enabled = true;
        _animator.enabled = true;

        // Only objects flagged as enemies keep their search sphere and add to the win count.
        if (!_enemy)
        {
            _enemySphere.SetActive(false);
        }

    }

    void Update()
    {

        // HP is set from outside and can drop below zero, so the check uses <= rather than ==.
        if (_hp <= 0)
        {
            Debug.Log("Enemy Dead");
            if (_enemy)
            {
                _countWin.CurrCountWin++;
            }
            // Resetting HP keeps this branch from running again during the 0.98 seconds before
            // destruction, so the win count goes up only once per death.
            _hp = 100;
            _animator.enabled = false;
            _ai.enabled = false;
            _nav.enabled = false;
            _ai.DamageIMG.enabled = false;
            Destroy(gameObject, 0.98f); //죽는 애니메이션 후 파괴시킴
        }

    }

    public int HP
    {
        get { return _hp; }
        set { _hp = value; }
    }
}
