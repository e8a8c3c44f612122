using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One gun slot of the gun store: its texts, sliders and image.
/// </summary>
public class WeaponUI : MonoBehaviour
{
    public int index;
    public Text gunName;
    public Text gunPrice;
    public Text buyText;
    public Slider damageSlider;
    public Slider accuracySlider;
    public Image gunImage;
    public bool isUnlocked;
}
