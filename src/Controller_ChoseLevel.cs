/*
 * Drives a Unity level-select scene. At start it reads saved progress from PlayerPrefs, paints
 * each of 24 level slots as completed, open or closed through the View, and shows the tavern area.
 * Each frame it watches for a horizontal press-and-release drag and cycles among three areas
 * (tavern, barracks, castle). A switch changes which area button is active, the background, the
 * neighbour labels and the thumbnails, then spins the newly shown button with iTween. Button
 * handlers switch View panels by index or load scenes, and the numeric level loader only proceeds
 * when the scene index is within saved progress plus a fixed offset. Start must run before the
 * other methods, because it sets the View reference, the button references and _currArea that they
 * read.
 */
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Three numbering schemes meet here and must stay aligned. _currArea uses 1, 2, 3 for tavern,
/// barracks, castle, which matches the View panel indices passed by OnButtonTavern,
/// OnButtonBarracks and OnButtonCastle. Area takes 0, 1, 2 for the same three entries of
/// _areaButton. Level slots run 0 to 23 in both LevelCurrStatus and SpriteLevelStatus. Panel 0 is
/// the one Start and OnButtonMainPanel show, and panel 4 is the one both level loaders show before
/// loading.
/// </summary>
public class Controller_ChoseLevel : MonoBehaviour
{
    /// <summary>
    /// Tag of the scene object that holds the Model. Start looks it up with FindGameObjectWithTag,
    /// so an active object with this tag must exist when the scene starts.
    /// </summary>
    [SerializeField] private string _modelTag;
    private Model _model;

    /// <summary>
    /// Tag of the scene object that holds the View. The View receives every panel switch and
    /// level-image change this class makes, so this lookup must succeed in Start.
    /// </summary>
    [SerializeField] private string _viewTag;
    private View _view;

    /// <summary>
    /// References to the three area buttons, found by tag in Start. Swipe uses them only as targets
    /// of the iTween spin; visibility is toggled only through the _areaButton list that Area works
    /// on.
    /// </summary>
    private GameObject _TavernButton;
    private GameObject _BarracksButton;
    private GameObject _CastleButton;

    // Змахи вліво-вправо
    private Vector2 firstPressPos;
    /// <summary>
    /// Pointer position on the release frame; together with firstPressPos it gives the drag vector.
    /// </summary>
    private Vector2 secondPressPos;
    /// <summary>
    /// Drag vector from press to release. Swipe normalizes it, so only its direction decides the
    /// swipe.
    /// </summary>
    private Vector2 currentSwipe;

    //Кнопки які будуть відслідковувати пальцем : таверна, казарма, замок
    [SerializeField] private List<GameObject> _areaButton;

    //Всі доступні фони
    [SerializeField] private Sprite _backgroundTavern;
    /// <summary>
    /// These three sprites fill the small back and next thumbnails (_backImg, _nextImg), not the
    /// full-screen background.
    /// </summary>
    [SerializeField] private Sprite _backgroundBarracks;
    [SerializeField] private Sprite _backgroundCastle;

    /// <summary>
    /// Full-screen backgrounds, one per area, written into the Image on the object tagged
    /// "Background". Start sets the tavern one, and each swipe sets the one for the area it moves
    /// to.
    /// </summary>
    [SerializeField] private Sprite _bg_img_tavern1;
    [SerializeField] private Sprite _bg_img_barracks1;
    [SerializeField] private Sprite _bg_img_castle1;

    [SerializeField] private Sprite _bg_img_tavern2;
    [SerializeField] private Sprite _bg_img_barracks2;
    [SerializeField] private Sprite _bg_img_castle2;

    //Поля для тексту і картинок для перемикачів районів
    [SerializeField] private Text _backText;
    /// <summary>
    /// The labels follow one rule in every swipe branch: _nextText names the area a leftward swipe
    /// leads to, and _backText names the area a rightward swipe leads to. At barracks, for example,
    /// next is "Castle" and back is "Tavern". Start does not set them, so their text at launch
    /// comes from the scene.
    /// </summary>
    [SerializeField] private Text _nextText;
    /// <summary>
    /// _backImg and _nextImg show the thumbnail of the same area their matching label names.
    /// </summary>
    [SerializeField] private Image _backImg;
    [SerializeField] private Image _nextImg;

    /// <summary>
    /// Holds 1 for tavern, 2 for barracks and 3 for castle. Swipe reads it to pick the transition
    /// and writes the new value in each branch. Any other value makes both swipe directions do
    /// nothing.
    /// </summary>
    private int _currArea;          //Поточна локація
    /// <summary>
    /// Read from PlayerPrefs in Start. LevelCurrStatus recognizes values 0 to 24, and
    /// OnButtonLevelStart(int) adds level_offset to it to decide which scene indices may load.
    /// </summary>
    private int _currStatusLevel;   //Це останній відкритий рівень
    /// <summary>
    /// Set to 5 in Start. With progress 0 the numeric loader accepts scene indices up to 5; with
    /// progress 3, up to 8.
    /// </summary>
    private int level_offset;   //Це зміщення світу

    /// <summary>
    /// Status sprites that SpriteLevelStatus hands to View.ImageChange for the strings "Completed",
    /// "Closed" and "Open".
    /// </summary>
    [SerializeField] private Sprite _completedImage;
    [SerializeField] private Sprite _closedImage;
    [SerializeField] private Sprite _openImage;

    //Цей метод ініціалізує всі компоненти
    void Start()
    {
        // Both lookups must succeed. If no active object carries the tag, FindGameObjectWithTag
        // yields null, the GetComponent call on it throws, and the rest of Start does not run.
        _model = GameObject.FindGameObjectWithTag(_modelTag).GetComponent<Model>();

        // The View is the only channel this class uses for panels and level images. _view must be
        // set before the PanelActiveAll call just below and before LevelCurrStatus runs.
        _view = GameObject.FindGameObjectWithTag(_viewTag).GetComponent<View>();

        // The tag lookups below use FindWithTag, which only returns active objects, so the tagged
        // buttons must be active when they run. This call comes before them, and PanelActiveOne(0)
        // is left to the end of Start.
        _view.PanelActiveAll(true);

        // Each of these is used only as an iTween target in Swipe. If a tag matches no active
        // object, the field stays null.
        _TavernButton = GameObject.FindWithTag("TavernButton");
        _BarracksButton = GameObject.FindWithTag("BarracksButton");
        _CastleButton = GameObject.FindWithTag("CastleButton");

        //Ініціалізуємо поточний фон для таверни (стартового)
        GameObject.FindWithTag("Background").GetComponent<Image>().sprite = _bg_img_tavern1;

        //Район в якому знаходиться гравець на старті
        _currArea = 1;

        //Оффсет для місцевостей
        level_offset = 5;

        //Поточний рівень
        _currStatusLevel = PlayerPrefs.GetInt("LevelProgress");

        //Зображення рівнів
        LevelCurrStatus();

        //На старті активна таверна
        Area(0, true);
        // Together with Area(0, true) above, these calls leave only _areaButton entry 0 shown.
        // That matches _currArea of 1 and the tavern background set earlier. Each swipe branch
        // repeats the same three calls for whichever area it moves to.
        Area(1, false);
        Area(2, false);

        // Runs after every lookup and image change in Start. OnButtonMainPanel later selects the
        // same panel index 0.
        _view.PanelActiveOne(0);

        // Logs the progress value read from PlayerPrefs, after LevelCurrStatus has already used
        // it.
        Debug.Log("cur level: " + _currStatusLevel);
    }

    void Update()
    {
        // Swipe must run every frame, because GetMouseButtonDown and GetMouseButtonUp are true
        // only on the single frame where the press or release happens.
        Swipe();
    }

    //Цей метод завантажує рівень за індексом сцени, якщо він доступний
    public void OnButtonLevelStart(int i)
    {
        // Gate on saved progress: scene index i may load only when i is at most _currStatusLevel +
        // level_offset. With progress 2 and offset 5, i of 7 passes and i of 8 is ignored with no
        // feedback.
        if (_currStatusLevel + level_offset >= i)
        {
            //Показуємо панель завантаження
            _view.PanelActiveOne(4);
            // LoadSceneAsync starts loading in the background and returns at once, so panel 4
            // stays on screen until the new scene replaces this one.
            SceneManager.LoadSceneAsync(i);
        }
    }
    /// <summary>
    /// Loads the scene named "Stats" directly, without showing panel 4 and without any progress
    /// check.
    /// </summary>
    public void OnButtonStats()
    {
        SceneManager.LoadScene("Stats");
    }

    //Цей метод завантажує рівень за назвою сцени
    public void OnButtonLevelStart(string sceneName)
    {
        // Unlike the int overload, this one has no progress check: any scene name is loaded after
        // panel 4 is selected.
        _view.PanelActiveOne(4);
        // LoadScene is the synchronous call, unlike LoadSceneAsync in the int overload.
        SceneManager.LoadScene(sceneName);
    }

    //Цей метод буде визначати, стан рівня: пройдений, відкритий, закритий
    void LevelCurrStatus()
    {
        //----------Рівень_0--------------------
        if (_currStatusLevel == 0)
        {
            // PlayerPrefs.GetInt returns 0 when "LevelProgress" was never saved, so a first launch
            // lands in this branch. Every branch follows the same rule for progress p: slots below
            // p get "Completed", slot p gets "Open", and slots above p get "Closed", with each
            // slot 0 to 23 set exactly once. A progress value below 0 or above 24 matches no
            // branch and leaves all slot images as they were.
            SpriteLevelStatus(0, "Open");

            SpriteLevelStatus(1, "Closed");
            SpriteLevelStatus(2, "Closed");
            SpriteLevelStatus(3, "Closed");
            SpriteLevelStatus(4, "Closed");
            SpriteLevelStatus(5, "Closed");

            SpriteLevelStatus(6, "Closed");
            SpriteLevelStatus(7, "Closed");
            SpriteLevelStatus(8, "Closed");
            SpriteLevelStatus(9, "Closed");
            SpriteLevelStatus(10, "Closed");

            SpriteLevelStatus(11, "Closed");
            SpriteLevelStatus(12, "Closed");
            SpriteLevelStatus(13, "Closed");
            SpriteLevelStatus(14, "Closed");
            SpriteLevelStatus(15, "Closed");

            SpriteLevelStatus(16, "Closed");
            SpriteLevelStatus(17, "Closed");
            SpriteLevelStatus(18, "Closed");
            SpriteLevelStatus(19, "Closed");
            SpriteLevelStatus(20, "Closed");
            SpriteLevelStatus(21, "Closed");
            SpriteLevelStatus(22, "Closed");
            // Slot 23 is the highest index SpriteLevelStatus handles, so every branch stops here.
            // Adding a slot means extending every branch and every block of SpriteLevelStatus.
            SpriteLevelStatus(23, "Closed");
        }

        //----------Рівень_1--------------------
        else if (_currStatusLevel == 1)
        {
            // From progress 1 on, slot 0 is "Completed" in every branch.
            SpriteLevelStatus(0, "Completed");

            SpriteLevelStatus(1, "Open");
            SpriteLevelStatus(2, "Closed");
            SpriteLevelStatus(3, "Closed");
            SpriteLevelStatus(4, "Closed");
            SpriteLevelStatus(5, "Closed");

            SpriteLevelStatus(6, "Closed");
            SpriteLevelStatus(7, "Closed");
            SpriteLevelStatus(8, "Closed");
            SpriteLevelStatus(9, "Closed");
            SpriteLevelStatus(10, "Closed");

            SpriteLevelStatus(11, "Closed");
            SpriteLevelStatus(12, "Closed");
            SpriteLevelStatus(13, "Closed");
            SpriteLevelStatus(14, "Closed");
            SpriteLevelStatus(15, "Closed");

            SpriteLevelStatus(16, "Closed");
            SpriteLevelStatus(17, "Closed");
            SpriteLevelStatus(18, "Closed");
            SpriteLevelStatus(19, "Closed");
            SpriteLevelStatus(20, "Closed");
            SpriteLevelStatus(21, "Closed");
            SpriteLevelStatus(22, "Closed");
            SpriteLevelStatus(23, "Closed");
        }

        //----------Рівень_2--------------------
        else if (_currStatusLevel == 2)
        {
            SpriteLevelStatus(0, "Completed");

            SpriteLevelStatus(1, "Completed");
            // With progress 2, slots 0 and 1 are completed, this slot is the only open one, and
            // slots 3 to 23 stay closed.
            SpriteLevelStatus(2, "Open");
            SpriteLevelStatus(3, "Closed");
            SpriteLevelStatus(4, "Closed");
            SpriteLevelStatus(5, "Closed");

            SpriteLevelStatus(6, "Closed");
            SpriteLevelStatus(7, "Closed");
            SpriteLevelStatus(8, "Closed");
            SpriteLevelStatus(9, "Closed");
            SpriteLevelStatus(10, "Closed");

            SpriteLevelStatus(11, "Closed");
            SpriteLevelStatus(12, "Closed");
            SpriteLevelStatus(13, "Closed");
            SpriteLevelStatus(14, "Closed");
            SpriteLevelStatus(15, "Closed");

            SpriteLevelStatus(16, "Closed");
            SpriteLevelStatus(17, "Closed");
            SpriteLevelStatus(18, "Closed");
            SpriteLevelStatus(19, "Closed");
            SpriteLevelStatus(20, "Closed");
            SpriteLevelStatus(21, "Closed");
            SpriteLevelStatus(22, "Closed");
            SpriteLevelStatus(23, "Closed");
        }

        //----------Рівень_3--------------------
        else if (_currStatusLevel == 3)
        {
            // Worked case, progress 3: slots 0, 1 and 2 become completed, slot 3 open, and slots 4
            // to 23 closed, which is 3 + 1 + 20 = 24 calls.
            SpriteLevelStatus(0, "Completed");
            SpriteLevelStatus(1, "Completed");
            SpriteLevelStatus(2, "Completed");
            SpriteLevelStatus(3, "Open");
            SpriteLevelStatus(4, "Closed");
            SpriteLevelStatus(5, "Closed");
            SpriteLevelStatus(6, "Closed");
            SpriteLevelStatus(7, "Closed");
            SpriteLevelStatus(8, "Closed");
            SpriteLevelStatus(9, "Closed");
            SpriteLevelStatus(10, "Closed");
            SpriteLevelStatus(11, "Closed");
            SpriteLevelStatus(12, "Closed");
            SpriteLevelStatus(13, "Closed");
            SpriteLevelStatus(14, "Closed");
            SpriteLevelStatus(15, "Closed");
            SpriteLevelStatus(16, "Closed");
            SpriteLevelStatus(17, "Closed");
            SpriteLevelStatus(18, "Closed");
            SpriteLevelStatus(19, "Closed");
            SpriteLevelStatus(20, "Closed");
            SpriteLevelStatus(21, "Closed");
            SpriteLevelStatus(22, "Closed");
            SpriteLevelStatus(23, "Closed");
        }

        //----------Рівень_4--------------------
        else if (_currStatusLevel == 4)
        {
            SpriteLevelStatus(0, "Completed");
            SpriteLevelStatus(1, "Completed");
            SpriteLevelStatus(2, "Completed");
            SpriteLevelStatus(3, "Completed");
            SpriteLevelStatus(4, "Open");
            SpriteLevelStatus(5, "Closed");
            SpriteLevelStatus(6, "Closed");
            SpriteLevelStatus(7, "Closed");
            SpriteLevelStatus(8, "Closed");
            SpriteLevelStatus(9, "Closed");
            SpriteLevelStatus(10, "Closed");
            SpriteLevelStatus(11, "Closed");
            SpriteLevelStatus(12, "Closed");
            SpriteLevelStatus(13, "Closed");
            SpriteLevelStatus(14, "Closed");
            SpriteLevelStatus(15, "Closed");
            SpriteLevelStatus(16, "Closed");
            SpriteLevelStatus(17, "Closed");
            SpriteLevelStatus(18, "Closed");
            SpriteLevelStatus(19, "Closed");
            SpriteLevelStatus(20, "Closed");
            SpriteLevelStatus(21, "Closed");
            SpriteLevelStatus(22, "Closed");
            SpriteLevelStatus(23, "Closed");
        }

        //----------Рівень_5--------------------
        else if (_currStatusLevel == 5)
        {
            SpriteLevelStatus(0, "Completed");
            SpriteLevelStatus(1, "Completed");
            SpriteLevelStatus(2, "Completed");
            SpriteLevelStatus(3, "Completed");
            SpriteLevelStatus(4, "Completed");
            // With progress 5 the open slot is 5, while OnButtonLevelStart(int) with offset 5
            // accepts scene indices up to 10.
            SpriteLevelStatus(5, "Open");
            SpriteLevelStatus(6, "Closed");
            SpriteLevelStatus(7, "Closed");
            SpriteLevelStatus(8, "Closed");
            SpriteLevelStatus(9, "Closed");
            SpriteLevelStatus(10, "Closed");
            SpriteLevelStatus(11, "Closed");
            SpriteLevelStatus(12, "Closed");
            SpriteLevelStatus(13, "Closed");
            SpriteLevelStatus(14, "Closed");
            SpriteLevelStatus(15, "Closed");
            SpriteLevelStatus(16, "Closed");
            SpriteLevelStatus(17, "Closed");
            SpriteLevelStatus(18, "Closed");
            SpriteLevelStatus(19, "Closed");
            SpriteLevelStatus(20, "Closed");
            SpriteLevelStatus(21, "Closed");
            SpriteLevelStatus(22, "Closed");
            SpriteLevelStatus(23, "Closed");
        }

        //----------Рівень_6--------------------
        else if (_currStatusLevel == 6)
        {
            SpriteLevelStatus(0, "Completed");
            SpriteLevelStatus(1, "Completed");
            SpriteLevelStatus(2, "Completed");
            SpriteLevelStatus(3, "Completed");
            SpriteLevelStatus(4, "Completed");
            SpriteLevelStatus(5, "Completed");
            SpriteLevelStatus(6, "Open");
            SpriteLevelStatus(7, "Closed");
            SpriteLevelStatus(8, "Closed");
            SpriteLevelStatus(9, "Closed");
            SpriteLevelStatus(10, "Closed");
            SpriteLevelStatus(11, "Closed");
            SpriteLevelStatus(12, "Closed");
            SpriteLevelStatus(13, "Closed");
            SpriteLevelStatus(14, "Closed");
            SpriteLevelStatus(15, "Closed");
            SpriteLevelStatus(16, "Closed");
            SpriteLevelStatus(17, "Closed");
            SpriteLevelStatus(18, "Closed");
            SpriteLevelStatus(19, "Closed");
            SpriteLevelStatus(20, "Closed");
            SpriteLevelStatus(21, "Closed");
            SpriteLevelStatus(22, "Closed");
            SpriteLevelStatus(23, "Closed");
        }

        //----------Рівень_7--------------------
        else if (_currStatusLevel == 7)
        {
            SpriteLevelStatus(0, "Completed");
            SpriteLevelStatus(1, "Completed");
            SpriteLevelStatus(2, "Completed");
            SpriteLevelStatus(3, "Completed");
            SpriteLevelStatus(4, "Completed");
            SpriteLevelStatus(5, "Completed");
            SpriteLevelStatus(6, "Completed");
            SpriteLevelStatus(7, "Open");
            SpriteLevelStatus(8, "Closed");
            SpriteLevelStatus(9, "Closed");
            SpriteLevelStatus(10, "Closed");
            SpriteLevelStatus(11, "Closed");
            SpriteLevelStatus(12, "Closed");
            SpriteLevelStatus(13, "Closed");
            SpriteLevelStatus(14, "Closed");
            SpriteLevelStatus(15, "Closed");
            SpriteLevelStatus(16, "Closed");
            SpriteLevelStatus(17, "Closed");
            SpriteLevelStatus(18, "Closed");
            SpriteLevelStatus(19, "Closed");
            SpriteLevelStatus(20, "Closed");
            SpriteLevelStatus(21, "Closed");
            SpriteLevelStatus(22, "Closed");
            SpriteLevelStatus(23, "Closed");
        }

        //----------Рівень_8--------------------
        else if (_currStatusLevel == 8)
        {
            SpriteLevelStatus(0, "Completed");
            SpriteLevelStatus(1, "Completed");
            SpriteLevelStatus(2, "Completed");
            SpriteLevelStatus(3, "Completed");
            SpriteLevelStatus(4, "Completed");
            SpriteLevelStatus(5, "Completed");
            SpriteLevelStatus(6, "Completed");
            SpriteLevelStatus(7, "Completed");
            SpriteLevelStatus(8, "Open");
            SpriteLevelStatus(9, "Closed");
            SpriteLevelStatus(10, "Closed");
            SpriteLevelStatus(11, "Closed");
            SpriteLevelStatus(12, "Closed");
            SpriteLevelStatus(13, "Closed");
            SpriteLevelStatus(14, "Closed");
            SpriteLevelStatus(15, "Closed");
            SpriteLevelStatus(16, "Closed");
            SpriteLevelStatus(17, "Closed");
            SpriteLevelStatus(18, "Closed");
            SpriteLevelStatus(19, "Closed");
            SpriteLevelStatus(20, "Closed");
            SpriteLevelStatus(21, "Closed");
            SpriteLevelStatus(22, "Closed");
            SpriteLevelStatus(23, "Closed");
        }

        //----------Рівень_9--------------------
        else if (_currStatusLevel == 9)
        {
            SpriteLevelStatus(0, "Completed");
            SpriteLevelStatus(1, "Completed");
            SpriteLevelStatus(2, "Completed");
            SpriteLevelStatus(3, "Completed");
            SpriteLevelStatus(4, "Completed");
            SpriteLevelStatus(5, "Completed");
            SpriteLevelStatus(6, "Completed");
            SpriteLevelStatus(7, "Completed");
            SpriteLevelStatus(8, "Completed");
            SpriteLevelStatus(9, "Open");
            SpriteLevelStatus(10, "Closed");
            SpriteLevelStatus(11, "Closed");
            SpriteLevelStatus(12, "Closed");
            SpriteLevelStatus(13, "Closed");
            SpriteLevelStatus(14, "Closed");
            SpriteLevelStatus(15, "Closed");
            SpriteLevelStatus(16, "Closed");
            SpriteLevelStatus(17, "Closed");
            SpriteLevelStatus(18, "Closed");
            SpriteLevelStatus(19, "Closed");
            SpriteLevelStatus(20, "Closed");
            SpriteLevelStatus(21, "Closed");
            SpriteLevelStatus(22, "Closed");
            SpriteLevelStatus(23, "Closed");
        }

        //----------Рівень_10--------------------
        else if (_currStatusLevel == 10)
        {
            SpriteLevelStatus(0, "Completed");
            SpriteLevelStatus(1, "Completed");
            SpriteLevelStatus(2, "Completed");
            SpriteLevelStatus(3, "Completed");
            SpriteLevelStatus(4, "Completed");
            SpriteLevelStatus(5, "Completed");
            SpriteLevelStatus(6, "Completed");
            SpriteLevelStatus(7, "Completed");
            SpriteLevelStatus(8, "Completed");
            SpriteLevelStatus(9, "Completed");
            // Progress 10: slot 10 is open, the ten slots before it are completed, and the
            // thirteen after it are closed.
            SpriteLevelStatus(10, "Open");
            SpriteLevelStatus(11, "Closed");
            SpriteLevelStatus(12, "Closed");
            SpriteLevelStatus(13, "Closed");
            SpriteLevelStatus(14, "Closed");
            SpriteLevelStatus(15, "Closed");
            SpriteLevelStatus(16, "Closed");
            SpriteLevelStatus(17, "Closed");
            SpriteLevelStatus(18, "Closed");
            SpriteLevelStatus(19, "Closed");
            SpriteLevelStatus(20, "Closed");
            SpriteLevelStatus(21, "Closed");
            SpriteLevelStatus(22, "Closed");
            SpriteLevelStatus(23, "Closed");
        }

        //----------Рівень_11--------------------
        else if (_currStatusLevel == 11)
        {
            SpriteLevelStatus(0, "Completed");
            SpriteLevelStatus(1, "Completed");
            SpriteLevelStatus(2, "Completed");
            SpriteLevelStatus(3, "Completed");
            SpriteLevelStatus(4, "Completed");
            SpriteLevelStatus(5, "Completed");
            SpriteLevelStatus(6, "Completed");
            SpriteLevelStatus(7, "Completed");
            SpriteLevelStatus(8, "Completed");
            SpriteLevelStatus(9, "Completed");
            SpriteLevelStatus(10, "Completed");
            SpriteLevelStatus(11, "Open");
            SpriteLevelStatus(12, "Closed");
            SpriteLevelStatus(13, "Closed");
            SpriteLevelStatus(14, "Closed");
            SpriteLevelStatus(15, "Closed");
            SpriteLevelStatus(16, "Closed");
            SpriteLevelStatus(17, "Closed");
            SpriteLevelStatus(18, "Closed");
            SpriteLevelStatus(19, "Closed");
            SpriteLevelStatus(20, "Closed");
            SpriteLevelStatus(21, "Closed");
            SpriteLevelStatus(22, "Closed");
            SpriteLevelStatus(23, "Closed");
        }

        //----------Рівень_12--------------------
        else if (_currStatusLevel == 12)
        {
            SpriteLevelStatus(0, "Completed");
            SpriteLevelStatus(1, "Completed");
            SpriteLevelStatus(2, "Completed");
            SpriteLevelStatus(3, "Completed");
            SpriteLevelStatus(4, "Completed");
            SpriteLevelStatus(5, "Completed");
            SpriteLevelStatus(6, "Completed");
            SpriteLevelStatus(7, "Completed");
            SpriteLevelStatus(8, "Completed");
            SpriteLevelStatus(9, "Completed");
            SpriteLevelStatus(10, "Completed");
            SpriteLevelStatus(11, "Completed");
            SpriteLevelStatus(12, "Open");
            SpriteLevelStatus(13, "Closed");
            SpriteLevelStatus(14, "Closed");
            SpriteLevelStatus(15, "Closed");
            SpriteLevelStatus(16, "Closed");
            SpriteLevelStatus(17, "Closed");
            SpriteLevelStatus(18, "Closed");
            SpriteLevelStatus(19, "Closed");
            SpriteLevelStatus(20, "Closed");
            SpriteLevelStatus(21, "Closed");
            SpriteLevelStatus(22, "Closed");
            SpriteLevelStatus(23, "Closed");
        }

        //----------Рівень_13--------------------
        else if (_currStatusLevel == 13)
        {
            SpriteLevelStatus(0, "Completed");
            SpriteLevelStatus(1, "Completed");
            SpriteLevelStatus(2, "Completed");
            SpriteLevelStatus(3, "Completed");
            SpriteLevelStatus(4, "Completed");
            SpriteLevelStatus(5, "Completed");
            SpriteLevelStatus(6, "Completed");
            SpriteLevelStatus(7, "Completed");
            SpriteLevelStatus(8, "Completed");
            SpriteLevelStatus(9, "Completed");
            SpriteLevelStatus(10, "Completed");
            SpriteLevelStatus(11, "Completed");
            SpriteLevelStatus(12, "Completed");
            SpriteLevelStatus(13, "Open");
            SpriteLevelStatus(14, "Closed");
            SpriteLevelStatus(15, "Closed");
            SpriteLevelStatus(16, "Closed");
            SpriteLevelStatus(17, "Closed");
            SpriteLevelStatus(18, "Closed");
            SpriteLevelStatus(19, "Closed");
            SpriteLevelStatus(20, "Closed");
            SpriteLevelStatus(21, "Closed");
            SpriteLevelStatus(22, "Closed");
            SpriteLevelStatus(23, "Closed");
        }

        //----------Рівень_14--------------------
        else if (_currStatusLevel == 14)
        {
            SpriteLevelStatus(0, "Completed");
            SpriteLevelStatus(1, "Completed");
            SpriteLevelStatus(2, "Completed");
            SpriteLevelStatus(3, "Completed");
            SpriteLevelStatus(4, "Completed");
            SpriteLevelStatus(5, "Completed");
            SpriteLevelStatus(6, "Completed");
            SpriteLevelStatus(7, "Completed");
            SpriteLevelStatus(8, "Completed");
            SpriteLevelStatus(9, "Completed");
            SpriteLevelStatus(10, "Completed");
            SpriteLevelStatus(11, "Completed");
            SpriteLevelStatus(12, "Completed");
            SpriteLevelStatus(13, "Completed");
            SpriteLevelStatus(14, "Open");
            SpriteLevelStatus(15, "Closed");
            SpriteLevelStatus(16, "Closed");
            SpriteLevelStatus(17, "Closed");
            SpriteLevelStatus(18, "Closed");
            SpriteLevelStatus(19, "Closed");
            SpriteLevelStatus(20, "Closed");
            SpriteLevelStatus(21, "Closed");
            SpriteLevelStatus(22, "Closed");
            SpriteLevelStatus(23, "Closed");
        }

        //----------Рівень_15--------------------
        else if (_currStatusLevel == 15)
        {
            SpriteLevelStatus(0, "Completed");
            SpriteLevelStatus(1, "Completed");
            SpriteLevelStatus(2, "Completed");
            SpriteLevelStatus(3, "Completed");
            SpriteLevelStatus(4, "Completed");
            SpriteLevelStatus(5, "Completed");
            SpriteLevelStatus(6, "Completed");
            SpriteLevelStatus(7, "Completed");
            SpriteLevelStatus(8, "Completed");
            SpriteLevelStatus(9, "Completed");
            SpriteLevelStatus(10, "Completed");
            SpriteLevelStatus(11, "Completed");
            SpriteLevelStatus(12, "Completed");
            SpriteLevelStatus(13, "Completed");
            SpriteLevelStatus(14, "Completed");
            SpriteLevelStatus(15, "Open");
            SpriteLevelStatus(16, "Closed");
            SpriteLevelStatus(17, "Closed");
            SpriteLevelStatus(18, "Closed");
            SpriteLevelStatus(19, "Closed");
            SpriteLevelStatus(20, "Closed");
            SpriteLevelStatus(21, "Closed");
            SpriteLevelStatus(22, "Closed");
            SpriteLevelStatus(23, "Closed");
        }

        //----------Рівень_16--------------------
        else if (_currStatusLevel == 16)
        {
            SpriteLevelStatus(0, "Completed");
            SpriteLevelStatus(1, "Completed");
            SpriteLevelStatus(2, "Completed");
            SpriteLevelStatus(3, "Completed");
            SpriteLevelStatus(4, "Completed");
            SpriteLevelStatus(5, "Completed");
            SpriteLevelStatus(6, "Completed");
            SpriteLevelStatus(7, "Completed");
            SpriteLevelStatus(8, "Completed");
            SpriteLevelStatus(9, "Completed");
            SpriteLevelStatus(10, "Completed");
            SpriteLevelStatus(11, "Completed");
            SpriteLevelStatus(12, "Completed");
            SpriteLevelStatus(13, "Completed");
            SpriteLevelStatus(14, "Completed");
            SpriteLevelStatus(15, "Completed");
            SpriteLevelStatus(16, "Open");
            SpriteLevelStatus(17, "Closed");
            SpriteLevelStatus(18, "Closed");
            SpriteLevelStatus(19, "Closed");
            SpriteLevelStatus(20, "Closed");
            SpriteLevelStatus(21, "Closed");
            SpriteLevelStatus(22, "Closed");
            SpriteLevelStatus(23, "Closed");
        }

        //----------Рівень_17--------------------
        else if (_currStatusLevel == 17)
        {
            SpriteLevelStatus(0, "Completed");
            SpriteLevelStatus(1, "Completed");
            SpriteLevelStatus(2, "Completed");
            SpriteLevelStatus(3, "Completed");
            SpriteLevelStatus(4, "Completed");
            SpriteLevelStatus(5, "Completed");
            SpriteLevelStatus(6, "Completed");
            SpriteLevelStatus(7, "Completed");
            SpriteLevelStatus(8, "Completed");
            SpriteLevelStatus(9, "Completed");
            SpriteLevelStatus(10, "Completed");
            SpriteLevelStatus(11, "Completed");
            SpriteLevelStatus(12, "Completed");
            SpriteLevelStatus(13, "Completed");
            SpriteLevelStatus(14, "Completed");
            SpriteLevelStatus(15, "Completed");
            SpriteLevelStatus(16, "Completed");
            SpriteLevelStatus(17, "Open");
            SpriteLevelStatus(18, "Closed");
            SpriteLevelStatus(19, "Closed");
            SpriteLevelStatus(20, "Closed");
            SpriteLevelStatus(21, "Closed");
            SpriteLevelStatus(22, "Closed");
            SpriteLevelStatus(23, "Closed");
        }

        //----------Рівень_18--------------------
        else if (_currStatusLevel == 18)
        {
            SpriteLevelStatus(0, "Completed");
            SpriteLevelStatus(1, "Completed");
            SpriteLevelStatus(2, "Completed");
            SpriteLevelStatus(3, "Completed");
            SpriteLevelStatus(4, "Completed");
            SpriteLevelStatus(5, "Completed");
            SpriteLevelStatus(6, "Completed");
            SpriteLevelStatus(7, "Completed");
            SpriteLevelStatus(8, "Completed");
            SpriteLevelStatus(9, "Completed");
            SpriteLevelStatus(10, "Completed");
            SpriteLevelStatus(11, "Completed");
            SpriteLevelStatus(12, "Completed");
            SpriteLevelStatus(13, "Completed");
            SpriteLevelStatus(14, "Completed");
            SpriteLevelStatus(15, "Completed");
            SpriteLevelStatus(16, "Completed");
            SpriteLevelStatus(17, "Completed");
            SpriteLevelStatus(18, "Open");
            SpriteLevelStatus(19, "Closed");
            SpriteLevelStatus(20, "Closed");
            SpriteLevelStatus(21, "Closed");
            SpriteLevelStatus(22, "Closed");
            SpriteLevelStatus(23, "Closed");
        }

        //----------Рівень_19--------------------
        else if (_currStatusLevel == 19)
        {
            SpriteLevelStatus(0, "Completed");
            SpriteLevelStatus(1, "Completed");
            SpriteLevelStatus(2, "Completed");
            SpriteLevelStatus(3, "Completed");
            SpriteLevelStatus(4, "Completed");
            SpriteLevelStatus(5, "Completed");
            SpriteLevelStatus(6, "Completed");
            SpriteLevelStatus(7, "Completed");
            SpriteLevelStatus(8, "Completed");
            SpriteLevelStatus(9, "Completed");
            SpriteLevelStatus(10, "Completed");
            SpriteLevelStatus(11, "Completed");
            SpriteLevelStatus(12, "Completed");
            SpriteLevelStatus(13, "Completed");
            SpriteLevelStatus(14, "Completed");
            SpriteLevelStatus(15, "Completed");
            SpriteLevelStatus(16, "Completed");
            SpriteLevelStatus(17, "Completed");
            SpriteLevelStatus(18, "Completed");
            SpriteLevelStatus(19, "Open");
            SpriteLevelStatus(20, "Closed");
            SpriteLevelStatus(21, "Closed");
            SpriteLevelStatus(22, "Closed");
            SpriteLevelStatus(23, "Closed");
        }

        //----------Рівень_20--------------------
        else if (_currStatusLevel == 20)
        {
            SpriteLevelStatus(0, "Completed");
            SpriteLevelStatus(1, "Completed");
            SpriteLevelStatus(2, "Completed");
            SpriteLevelStatus(3, "Completed");
            SpriteLevelStatus(4, "Completed");
            SpriteLevelStatus(5, "Completed");
            SpriteLevelStatus(6, "Completed");
            SpriteLevelStatus(7, "Completed");
            SpriteLevelStatus(8, "Completed");
            SpriteLevelStatus(9, "Completed");
            SpriteLevelStatus(10, "Completed");
            SpriteLevelStatus(11, "Completed");
            SpriteLevelStatus(12, "Completed");
            SpriteLevelStatus(13, "Completed");
            SpriteLevelStatus(14, "Completed");
            SpriteLevelStatus(15, "Completed");
            SpriteLevelStatus(16, "Completed");
            SpriteLevelStatus(17, "Completed");
            SpriteLevelStatus(18, "Completed");
            SpriteLevelStatus(19, "Completed");
            SpriteLevelStatus(20, "Open");
            SpriteLevelStatus(21, "Closed");
            SpriteLevelStatus(22, "Closed");
            SpriteLevelStatus(23, "Closed");
        }

        //----------Рівень_21--------------------
        else if (_currStatusLevel == 21)
        {
            SpriteLevelStatus(0, "Completed");
            SpriteLevelStatus(1, "Completed");
            SpriteLevelStatus(2, "Completed");
            SpriteLevelStatus(3, "Completed");
            SpriteLevelStatus(4, "Completed");
            SpriteLevelStatus(5, "Completed");
            SpriteLevelStatus(6, "Completed");
            SpriteLevelStatus(7, "Completed");
            SpriteLevelStatus(8, "Completed");
            SpriteLevelStatus(9, "Completed");
            SpriteLevelStatus(10, "Completed");
            SpriteLevelStatus(11, "Completed");
            SpriteLevelStatus(12, "Completed");
            SpriteLevelStatus(13, "Completed");
            SpriteLevelStatus(14, "Completed");
            SpriteLevelStatus(15, "Completed");
            SpriteLevelStatus(16, "Completed");
            SpriteLevelStatus(17, "Completed");
            SpriteLevelStatus(18, "Completed");
            SpriteLevelStatus(19, "Completed");
            SpriteLevelStatus(20, "Completed");
            SpriteLevelStatus(21, "Open");
            SpriteLevelStatus(22, "Closed");
            SpriteLevelStatus(23, "Closed");
        }

        //----------Рівень_22--------------------
        else if (_currStatusLevel == 22)
        {
            SpriteLevelStatus(0, "Completed");
            SpriteLevelStatus(1, "Completed");
            SpriteLevelStatus(2, "Completed");
            SpriteLevelStatus(3, "Completed");
            SpriteLevelStatus(4, "Completed");
            SpriteLevelStatus(5, "Completed");
            SpriteLevelStatus(6, "Completed");
            SpriteLevelStatus(7, "Completed");
            SpriteLevelStatus(8, "Completed");
            SpriteLevelStatus(9, "Completed");
            SpriteLevelStatus(10, "Completed");
            SpriteLevelStatus(11, "Completed");
            SpriteLevelStatus(12, "Completed");
            SpriteLevelStatus(13, "Completed");
            SpriteLevelStatus(14, "Completed");
            SpriteLevelStatus(15, "Completed");
            SpriteLevelStatus(16, "Completed");
            SpriteLevelStatus(17, "Completed");
            SpriteLevelStatus(18, "Completed");
            SpriteLevelStatus(19, "Completed");
            SpriteLevelStatus(20, "Completed");
            SpriteLevelStatus(21, "Completed");
            SpriteLevelStatus(22, "Open");
            SpriteLevelStatus(23, "Closed");
        }

        //----------Рівень_23--------------------
        else if (_currStatusLevel == 23)
        {
            SpriteLevelStatus(0, "Completed");
            SpriteLevelStatus(1, "Completed");
            SpriteLevelStatus(2, "Completed");
            SpriteLevelStatus(3, "Completed");
            SpriteLevelStatus(4, "Completed");
            SpriteLevelStatus(5, "Completed");
            SpriteLevelStatus(6, "Completed");
            SpriteLevelStatus(7, "Completed");
            SpriteLevelStatus(8, "Completed");
            SpriteLevelStatus(9, "Completed");
            SpriteLevelStatus(10, "Completed");
            SpriteLevelStatus(11, "Completed");
            SpriteLevelStatus(12, "Completed");
            SpriteLevelStatus(13, "Completed");
            SpriteLevelStatus(14, "Completed");
            SpriteLevelStatus(15, "Completed");
            SpriteLevelStatus(16, "Completed");
            SpriteLevelStatus(17, "Completed");
            SpriteLevelStatus(18, "Completed");
            SpriteLevelStatus(19, "Completed");
            SpriteLevelStatus(20, "Completed");
            SpriteLevelStatus(21, "Completed");
            SpriteLevelStatus(22, "Completed");
            // Progress 23 is the last value with an open slot; there is no slot 24 to mark closed.
            SpriteLevelStatus(23, "Open");
        }

        //----------Рівень_24--------------------
        else if (_currStatusLevel == 24)
        {
            // Progress 24 marks all 24 slots completed and leaves none open. No higher value is
            // handled.
            SpriteLevelStatus(0, "Completed");
            SpriteLevelStatus(1, "Completed");
            SpriteLevelStatus(2, "Completed");
            SpriteLevelStatus(3, "Completed");
            SpriteLevelStatus(4, "Completed");
            SpriteLevelStatus(5, "Completed");
            SpriteLevelStatus(6, "Completed");
            SpriteLevelStatus(7, "Completed");
            SpriteLevelStatus(8, "Completed");
            SpriteLevelStatus(9, "Completed");
            SpriteLevelStatus(10, "Completed");
            SpriteLevelStatus(11, "Completed");
            SpriteLevelStatus(12, "Completed");
            SpriteLevelStatus(13, "Completed");
            SpriteLevelStatus(14, "Completed");
            SpriteLevelStatus(15, "Completed");
            SpriteLevelStatus(16, "Completed");
            SpriteLevelStatus(17, "Completed");
            SpriteLevelStatus(18, "Completed");
            SpriteLevelStatus(19, "Completed");
            SpriteLevelStatus(20, "Completed");
            SpriteLevelStatus(21, "Completed");
            SpriteLevelStatus(22, "Completed");
            SpriteLevelStatus(23, "Completed");
        }

    }

    /// <summary>
    /// Maps a slot index and a status string to View.ImageChange with the matching sprite. Index
    /// and sprite pass through unchanged, so SpriteLevelStatus(7, "Open") becomes
    /// _view.ImageChange(7, _openImage). An index outside 0 to 23, or a string other than the three
    /// exact values, makes no call at all.
    /// </summary>
    void SpriteLevelStatus(int i, string s)
    {
        // C# string == compares ordinally and is case-sensitive, so "completed" in lower case
        // would match none of the three blocks.
        if (s == "Completed")
        {
            // Each line fires only for its own index, so at most one ImageChange call runs per
            // block.
            if (i == 0) { _view.ImageChange(0, _completedImage); }
            if (i == 1) { _view.ImageChange(1, _completedImage); }
            if (i == 2) { _view.ImageChange(2, _completedImage); }
            if (i == 3) { _view.ImageChange(3, _completedImage); }
            if (i == 4) { _view.ImageChange(4, _completedImage); }
            if (i == 5) { _view.ImageChange(5, _completedImage); }
            if (i == 6) { _view.ImageChange(6, _completedImage); }
            if (i == 7) { _view.ImageChange(7, _completedImage); }
            if (i == 8) { _view.ImageChange(8, _completedImage); }
            if (i == 9) { _view.ImageChange(9, _completedImage); }
            if (i == 10) { _view.ImageChange(10, _completedImage); }
            if (i == 11) { _view.ImageChange(11, _completedImage); }
            if (i == 12) { _view.ImageChange(12, _completedImage); }
            if (i == 13) { _view.ImageChange(13, _completedImage); }
            if (i == 14) { _view.ImageChange(14, _completedImage); }
            if (i == 15) { _view.ImageChange(15, _completedImage); }
            if (i == 16) { _view.ImageChange(16, _completedImage); }
            if (i == 17) { _view.ImageChange(17, _completedImage); }
            if (i == 18) { _view.ImageChange(18, _completedImage); }
            if (i == 19) { _view.ImageChange(19, _completedImage); }
            if (i == 20) { _view.ImageChange(20, _completedImage); }
            if (i == 21) { _view.ImageChange(21, _completedImage); }
            if (i == 22) { _view.ImageChange(22, _completedImage); }
            if (i == 23) { _view.ImageChange(23, _completedImage); }
        }

        // These three ifs are not chained with else, but s can equal only one of the literals, so
        // at most one block runs.
        if (s == "Closed")
        {
            if (i == 0) { _view.ImageChange(0, _closedImage); }
            if (i == 1) { _view.ImageChange(1, _closedImage); }
            if (i == 2) { _view.ImageChange(2, _closedImage); }
            if (i == 3) { _view.ImageChange(3, _closedImage); }
            if (i == 4) { _view.ImageChange(4, _closedImage); }
            if (i == 5) { _view.ImageChange(5, _closedImage); }
            if (i == 6) { _view.ImageChange(6, _closedImage); }
            if (i == 7) { _view.ImageChange(7, _closedImage); }
            if (i == 8) { _view.ImageChange(8, _closedImage); }
            if (i == 9) { _view.ImageChange(9, _closedImage); }
            if (i == 10) { _view.ImageChange(10, _closedImage); }
            if (i == 11) { _view.ImageChange(11, _closedImage); }
            if (i == 12) { _view.ImageChange(12, _closedImage); }
            if (i == 13) { _view.ImageChange(13, _closedImage); }
            if (i == 14) { _view.ImageChange(14, _closedImage); }
            if (i == 15) { _view.ImageChange(15, _closedImage); }
            if (i == 16) { _view.ImageChange(16, _closedImage); }
            if (i == 17) { _view.ImageChange(17, _closedImage); }
            if (i == 18) { _view.ImageChange(18, _closedImage); }
            if (i == 19) { _view.ImageChange(19, _closedImage); }
            if (i == 20) { _view.ImageChange(20, _closedImage); }
            if (i == 21) { _view.ImageChange(21, _closedImage); }
            if (i == 22) { _view.ImageChange(22, _closedImage); }
            if (i == 23) { _view.ImageChange(23, _closedImage); }
        }

        // LevelCurrStatus requests the open sprite for the single slot equal to the current
        // progress, or for none at progress 24.
        if (s == "Open")
        {
            if (i == 0) { _view.ImageChange(0, _openImage); }
            if (i == 1) { _view.ImageChange(1, _openImage); }
            if (i == 2) { _view.ImageChange(2, _openImage); }
            if (i == 3) { _view.ImageChange(3, _openImage); }
            if (i == 4) { _view.ImageChange(4, _openImage); }
            if (i == 5) { _view.ImageChange(5, _openImage); }
            if (i == 6) { _view.ImageChange(6, _openImage); }
            if (i == 7) { _view.ImageChange(7, _openImage); }
            if (i == 8) { _view.ImageChange(8, _openImage); }
            if (i == 9) { _view.ImageChange(9, _openImage); }
            if (i == 10) { _view.ImageChange(10, _openImage); }
            if (i == 11) { _view.ImageChange(11, _openImage); }
            if (i == 12) { _view.ImageChange(12, _openImage); }
            if (i == 13) { _view.ImageChange(13, _openImage); }
            if (i == 14) { _view.ImageChange(14, _openImage); }
            if (i == 15) { _view.ImageChange(15, _openImage); }
            if (i == 16) { _view.ImageChange(16, _openImage); }
            if (i == 17) { _view.ImageChange(17, _openImage); }
            if (i == 18) { _view.ImageChange(18, _openImage); }
            if (i == 19) { _view.ImageChange(19, _openImage); }
            if (i == 20) { _view.ImageChange(20, _openImage); }
            if (i == 21) { _view.ImageChange(21, _openImage); }
            if (i == 22) { _view.ImageChange(22, _openImage); }
            if (i == 23) { _view.ImageChange(23, _openImage); }
        }
    }

    /// <summary>
    /// Detects a horizontal press-and-release drag and moves to the neighbouring area. A leftward
    /// drag cycles from tavern to barracks to castle and back to tavern; a rightward drag cycles
    /// the other way. Each branch rewrites all area state (active _areaButton entry, labels,
    /// thumbnails, background, _currArea) and then spins the button of the area it arrived at.
    /// </summary>
    void Swipe()
    {
        // Unity reports the first touch as mouse button 0 by default, so this catches a finger
        // press as well as a mouse click.
        if (Input.GetMouseButtonDown(0))
        {
            // Kept until the release. A release with no press seen in this scene compares against
            // the previous value, which starts as (0, 0).
            firstPressPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
        }

        if (Input.GetMouseButtonUp(0))
        {
            secondPressPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);

            // Worked example: a press at (500, 300) and a release at (200, 350) give (-300, 50).
            currentSwipe = new Vector2(secondPressPos.x - firstPressPos.x, secondPressPos.y - firstPressPos.y);
            // After normalizing, (-300, 50) becomes about (-0.986, 0.164). Because length is
            // discarded, a drift of a single pixel to one side counts as a full swipe. An exact
            // tap gives a zero vector, which Unity's Normalize leaves at zero, so neither
            // direction test passes.
            currentSwipe.Normalize();

            // Left swipe: x negative and y between -0.5 and 0.5, which means within 30 degrees of
            // horizontal, since the sine of 30 degrees is 0.5. The example (-0.986, 0.164) passes;
            // a mostly vertical drag such as (-0.6, 0.8) fails both this test and the rightward
            // one.
            if (currentSwipe.x < 0 && currentSwipe.y > -0.5f && currentSwipe.y < 0.5f)
            {
                //Таверна --> Казарма
                if (_currArea == 1)
                {
                    // The same three Area calls appear wherever barracks is entered, here and in
                    // the rightward castle-to-barracks branch; keep both copies identical.
                    Area(0, false);
                    Area(1, true);
                    Area(2, false);

                    // At barracks a left swipe leads to castle and a right swipe to tavern, hence
                    // these labels.
                    _backText.text = "Tavern";
                    _nextText.text = "Castle";

                    // Thumbnails follow the labels: tavern for back, castle for next.
                    _backImg.sprite = _backgroundTavern;
                    _nextImg.sprite = _backgroundCastle;

                    // Looked up by tag on every swipe, so the object tagged "Background" must be
                    // active and carry an Image.
                    GameObject.FindWithTag("Background").GetComponent<Image>().sprite = _bg_img_barracks1;
                    // Set after the visible changes. The else-if chain has already chosen this
                    // branch, so the new value cannot trigger a second transition in the same
                    // call.
                    _currArea = 2;

                    // The delay of 0.3 seconds lets the activated button appear
                    // before it spins; "y" of 2 in iTween.RotateBy means two full turns about the
                    // y axis.
                    iTween.RotateBy(_BarracksButton, iTween.Hash("y", 2f, "delay", .3f));
                }

                //Казарма --> Замок
                else if (_currArea == 2)
                {
                    // Castle state. The rightward branch from tavern writes exactly the same
                    // values and must stay in step with this one.
                    Area(0, false);
                    Area(1, false);
                    Area(2, true);

                    // At castle a left swipe wraps to tavern and a right swipe returns to
                    // barracks.
                    _backText.text = "Barracks";
                    _nextText.text = "Tavern";

                    _backImg.sprite = _backgroundBarracks;
                    _nextImg.sprite = _backgroundTavern;

                    // Castle background. Swipe sets the sprite on each transition rather than
                    // keeping the Image between calls.
                    GameObject.FindWithTag("Background").GetComponent<Image>().sprite = _bg_img_castle1;
                    _currArea = 3;

                    // Spins the castle button with the same parameters as the other arrivals.
                    iTween.RotateBy(_CastleButton, iTween.Hash("y", 2f, "delay", .3f));
                }

                //Замок --> Таверна
                else if (_currArea == 3)
                {
                    // Tavern state. It matches what Start and the rightward branch from barracks
                    // set for area 1, except for the labels, which Start does not write.
                    Area(0, true);
                    Area(1, false);
                    Area(2, false);

                    // At tavern a left swipe leads to barracks and a right swipe wraps to castle.
                    _backText.text = "Castle";
                    _nextText.text = "Barracks";

                    _backImg.sprite = _backgroundCastle;
                    _nextImg.sprite = _backgroundBarracks;

                    GameObject.FindWithTag("Background").GetComponent<Image>().sprite = _bg_img_tavern1;
                    // Setting _currArea back to 1 closes the leftward cycle.
                    _currArea = 1;

                    // Spins the tavern button, the object found by the "TavernButton" tag in
                    // Start.
                    iTween.RotateBy(_TavernButton, iTween.Hash("y", 2f, "delay", .3f));
                }
            }

            // Right swipe, the mirror test with x positive. Both tests run on the same release,
            // but x cannot be both negative and positive, so at most one transition happens per
            // release. A drag at exactly 30 degrees, where y is 0.5, passes neither test.
            if (currentSwipe.x > 0 && currentSwipe.y > -0.5f && currentSwipe.y < 0.5f)
            {
                //Таверна --> Замок
                if (_currArea == 1)
                {
                    // From tavern, a rightward drag wraps to castle, the reverse of the leftward
                    // cycle.
                    Area(0, false);
                    Area(1, false);
                    Area(2, true);

                    _backText.text = "Barracks";
                    _nextText.text = "Tavern";

                    // Thumbnails follow the labels: barracks for back, tavern for next, as in the
                    // leftward arrival at castle.
                    _backImg.sprite = _backgroundBarracks;
                    _nextImg.sprite = _backgroundTavern;

                    GameObject.FindWithTag("Background").GetComponent<Image>().sprite = _bg_img_castle1;
                    _currArea = 3;

                    // Spins the castle button, as the leftward arrival at castle does.
                    iTween.RotateBy(_CastleButton, iTween.Hash("y", 2f, "delay", .3f));
                }

                //Казарма --> Таверна
                else if (_currArea == 2)
                {
                    // Barracks to tavern; these values match the leftward castle-to-tavern branch.
                    Area(0, true);
                    Area(1, false);
                    Area(2, false);

                    _backText.text = "Castle";
                    _nextText.text = "Barracks";

                    // Thumbnails mirror the labels just above: castle for back, barracks for next.
                    _backImg.sprite = _backgroundCastle;
                    _nextImg.sprite = _backgroundBarracks;

                    GameObject.FindWithTag("Background").GetComponent<Image>().sprite = _bg_img_tavern1;
                    _currArea = 1;

                    iTween.RotateBy(_TavernButton, iTween.Hash("y", 2f, "delay", .3f));
                }

                //Замок --> Казарма
                else if (_currArea == 3)
                {
                    // Castle to barracks; these values match the leftward tavern-to-barracks
                    // branch.
                    Area(0, false);
                    Area(1, true);
                    Area(2, false);

                    _backText.text = "Tavern";
                    _nextText.text = "Castle";

                    // Thumbnails mirror the labels just above: tavern for back, castle for next.
                    _backImg.sprite = _backgroundTavern;
                    _nextImg.sprite = _backgroundCastle;

                    GameObject.FindWithTag("Background").GetComponent<Image>().sprite = _bg_img_barracks1;
                    // From barracks, the next right swipe returns to tavern.
                    _currArea = 2;

                    iTween.RotateBy(_BarracksButton, iTween.Hash("y", 2f, "delay", .3f));
                }
            }
        }
    }

    #region AllButtons
    /// <summary>
    /// Replaces this scene with the scene named "Menu"; no panel is shown first.
    /// </summary>
    public void OnButtonMenu()
    {
        SceneManager.LoadScene("Menu");
    }
    /// <summary>
    /// Panel 0 is the one Start shows, so this returns to the scene's initial panel.
    /// </summary>
    public void OnButtonMainPanel()
    {
        _view.PanelActiveOne(0);
    }
    /// <summary>
    /// Panel 1 matches the tavern's _currArea value. The panel switch does not change _currArea or
    /// the active area button.
    /// </summary>
    public void OnButtonTavern()
    {
        _view.PanelActiveOne(1);
    }
    /// <summary>
    /// Panel 2, the barracks counterpart of OnButtonTavern.
    /// </summary>
    public void OnButtonBarracks()
    {
        _view.PanelActiveOne(2);
    }
    /// <summary>
    /// Panel 3, the castle counterpart. Panel 4 is left to the level loaders.
    /// </summary>
    public void OnButtonCastle()
    {
        _view.PanelActiveOne(3);
    }

    /// <summary>
    /// Shows or hides one entry of the inspector-set _areaButton list and returns the flag it was
    /// given. Index 0 is tavern, 1 barracks and 2 castle, as the pairing with backgrounds in Start
    /// and Swipe shows.
    /// </summary>
    bool Area(int index, bool active)
    {
        // The list indexer throws ArgumentOutOfRangeException when index is not below the list's
        // count, so the inspector list needs at least three entries for the calls in Start and
        // Swipe.
        _areaButton[index].SetActive(active);
        return active;
    }

    #endregion
}
