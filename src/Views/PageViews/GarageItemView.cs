/*
 * Represents one garage entry whose image grows and rises as it nears the anchor along x. At the
 * anchor it reaches double scale and a 35-unit lift, and at width units or more it returns to
 * normal. Setting Bought makes the shading overlay fully transparent when bought and fully opaque
 * otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Project.Scripts.Views.PageViews
{
  public class GarageItemView : MonoBehaviour
  {
    [SerializeField]
    private Image image;
    [SerializeField]
    private Image shadedImage;
    [SerializeField]
    private Transform anchor;
    /// <summary>
    /// Distance along world x within which the scale and lift effect applies.
    /// </summary>
    private float width = 100f;
    private bool bought;
    public int Id;

    public bool Bought
    {
      get
      {
        return this.bought;
      }
      set
      {
        this.bought = value;
        Color color = this.shadedImage.color;
        color.a = this.bought ? 0.0f : 1f;
        this.shadedImage.color = color;
      }
    }

    public void Update()
    {
      if (Mathf.Abs(this.anchor.position.x - this.transform.position.x) < this.width)
      {
        // normalizedDistance runs from 0 at the anchor to 1 at distance width; example: 25 units
        // away gives 0.25, scale 1.75 and lift 26.25.
        float normalizedDistance = Mathf.Abs(this.anchor.position.x - this.transform.position.x) / this.width;
        // Scale z is set to 0, leaving only x and y meaningful for the flat image.
        this.image.transform.localScale = new Vector3(1f + 1f - normalizedDistance, 1f + 1f - normalizedDistance, 0.0f);
        this.shadedImage.transform.localScale = new Vector3(1f + 1f - normalizedDistance, 1f + 1f - normalizedDistance, 0.0f);
        this.image.rectTransform.anchoredPosition = new Vector2(0.0f, (1f - normalizedDistance) * 35f);
        this.shadedImage.rectTransform.anchoredPosition = new Vector2(0.0f, (1f - normalizedDistance) * 35f);
      }
      else
      {
        // Outside the range both images snap back to unit scale and zero offset.
        this.image.transform.localScale = new Vector3(1f, 1f, 0.0f);
        this.shadedImage.transform.localScale = new Vector3(1f, 1f, 0.0f);
        this.image.rectTransform.anchoredPosition = new Vector2(0.0f, 0.0f);
        this.shadedImage.rectTransform.anchoredPosition = new Vector2(0.0f, 0.0f);
      }
    }
  }
}
