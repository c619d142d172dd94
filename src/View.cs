/*
 * Wraps four inspector-filled lists of panels, buttons, images and texts. Controllers show, hide
 * or change entries by index, and each index's meaning comes from the scene setup. Indexes are not
 * checked, so an out-of-range index throws from the List indexer.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class View : MonoBehaviour
{
    
    [SerializeField] private List<GameObject> _panels;
    [SerializeField] private List<GameObject> _buttons;
    [SerializeField] private List<GameObject> _images;
    [SerializeField] private List<GameObject> _texts;

    public List<GameObject> Panels { get { return _panels; } set { _panels = value; } }
    public List<GameObject> Buttons { get { return _buttons; } set { _buttons = value; } }
    public List<GameObject> Images { get { return _images; } set { _images = value; } }
    public List<GameObject> Texts { get { return _texts; } set { _texts = value; } }

    public bool PanelActive(int index, bool active)
    {
        _panels[index].SetActive(active);
        // Returns the flag it was given, not a value read back from the object.
        return active;
    }

    public void PanelActiveAll(bool active)
    {
        for (int i = 0; i <= _panels.Count - 1; i++)
        {
            _panels[i].SetActive(active);
        }
    }

    /// <summary>
    /// Hides every panel and then shows the requested one, so exactly one panel stays active.
    /// </summary>
    public void PanelActiveOne(int index)
    {
        for (int i = 0; i <= _panels.Count - 1; i++)
        {
            _panels[i].SetActive(false);
        }
        _panels[index].SetActive(true);
    }

    public bool ButtonActive(int index, bool active)
    {
        _buttons[index].SetActive(active);
        return active;
    }

    public void ButtonActiveAll(bool active)
    {
        for (int i = 0; i <= _buttons.Count - 1; i++)
        {
            _buttons[i].SetActive(active);
        }
    }

    public bool ImageActive(int index, bool active)
    {
        _images[index].SetActive(active);
        return active;
    }

    public void ImageActiveAll(bool active)
    {
        for (int i = 0; i <= _images.Count - 1; i++)
        {
            _images[i].SetActive(active);
        }
    }

    public void ImageChange(int index, Sprite image)
    {
        // The entry must carry a UI Image component, or the assignment fails.
        _images[index].GetComponent<Image>().sprite = image;
    }

    public bool TextActive(int index, bool active)
    {
        _texts[index].SetActive(active);
        return active;
    }

    public void TextActiveAll(bool active)
    {
        for (int i = 0; i <= _texts.Count - 1; i++)
        {
            _texts[i].SetActive(active);
        }
    }

    public void TextChange(int index, string text)
    {
        // The entry must carry a legacy UI Text component.
        _texts[index].GetComponent<Text>().text = text;
    }

    public void TextClear(int index)
    {
        _texts[index].GetComponent<Text>().text = string.Empty;
    }

}
