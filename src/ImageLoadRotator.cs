using UnityEngine;

public class ImageLoadRotator : MonoBehaviour
{
    GameObject img;
    void Start()
    {
        img = gameObject; //animation때문에 이미지가 움직이지 않을 경우 대비
    }

    void Update()
    {
        // The duration is zero, so each frame applies a full step and the spin rate follows the
        // frame rate.
        iTween.RotateBy(img, new Vector3(0, 0, 20f), 0);
    }
}
