using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using calvolor.services;

public class Controller_Customization : MonoBehaviour
{

    [SerializeField] private string _modelTag;
    private Model _model;

    [SerializeField] private string _viewTag;
    private View _view;

    // Use this for initialization
    private void Start()
    {
        //getting components
        _model = GameObject.FindGameObjectWithTag(_modelTag).GetComponent<Model>();
        _view = GameObject.FindGameObjectWithTag(_viewTag).GetComponent<View>();

        // Every panel is switched on before one is chosen, so each panel object has been active at
        // least once; PanelActiveOne then leaves only panel 0 showing.
        _view.PanelActiveAll(true);
        _view.PanelActiveOne(0);

    }


    // Update is called once per frame
    void Update()
    {

    }

    // back to menu
    public void OnButtonBackToMenu()
    {
        // Loads by scene name, so "Menu" must be in the build settings under exactly that name.
        SceneManager.LoadScene("Menu");
    }
}
