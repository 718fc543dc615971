/*
 * Builds the on-screen piece for one map region from its CountryInfos. The constructor creates a
 * Sprite object under the camera transform and has LoadTexture size and place it from the texture
 * found in Resources under "Country/". When a flag prefab is given, the constructor clones it as a
 * child of the sprite. UpdateCountrySide maps the region's army side onto the flag animation and
 * the sprite tint, and IsInTexture hit-tests a point against the texture's alpha.
 */
using UnityEngine;

public class Country
{
  public CountryInfos m_Infos;
  public Sprite       m_Sprite;
  
  public PackedSprite m_PsFlag;
  
  Texture2D m_Texture;
  
  public Country(CountryInfos infos,PackedSprite ArmyFlag, Transform CameraTransform)
  {
    m_Infos = infos;
    GameObject SpriteGo = new GameObject();
    m_Sprite = SpriteGo.AddComponent<Sprite>();
    SpriteGo.name = m_Infos.m_sName;
    SpriteGo.gameObject.transform.parent = CameraTransform;
    SpriteGo.gameObject.transform.localScale = Vector3.one;
    // Must run before the flag is placed, because it sets the sprite's local position that the
    // flag offset below subtracts.
    LoadTexture();
    if (ArmyFlag != null)
    {
      m_PsFlag = GameObject.Instantiate(ArmyFlag) as PackedSprite;
      m_PsFlag.transform.parent = SpriteGo.transform;
      m_PsFlag.transform.localScale = Vector3.one;
      // The flag position is held in the camera's space, so the sprite's own offset is subtracted
      // to land the flag there under a parent of scale one.
      m_PsFlag.transform.localPosition = m_Infos.m_vFlagPos - SpriteGo.transform.localPosition;
      UpdateCountrySide();
    }
  }
  
  /// <summary>
  /// Region tints; UpdateCountrySide always overrides their alpha with 0.8.
  /// </summary>
  public static Color COLORNORTH = new Color(0.19607843f,0.19607843f,1.0f);
  public static Color COLORSOUTH = Color.black;
  public static Color COLORNEUTRAL = Color.white;
  
  public void UpdateCountrySide()
  {
    if (m_PsFlag != null)
    {
      switch(m_Infos.m_ArmySide)
      {
      case ARMY_SIDE.AS_North:
        m_PsFlag.gameObject.SetActiveRecursively(true);
        // Animation 0 is the North flag and 1 the South one; a neutral region hides its flag
        // instead.
        m_PsFlag.PlayAnim(0);
        break;
      case ARMY_SIDE.AS_South:           
        m_PsFlag.gameObject.SetActiveRecursively(true);
        m_PsFlag.PlayAnim(1);
        break;
      case ARMY_SIDE.AS_Neutral:
        m_PsFlag.gameObject.SetActiveRecursively(false);
        break;    
      }
    }
    // Starts from the current tint, so a side outside the three cases keeps its colour, still with
    // alpha 0.8.
    Color col = m_Sprite.color;
    switch(m_Infos.m_ArmySide)
    {
    case ARMY_SIDE.AS_North:
        col = COLORNORTH;
        break;
      case ARMY_SIDE.AS_South:           
        col = COLORSOUTH;
        break;
      case ARMY_SIDE.AS_Neutral:
        col = COLORNEUTRAL;
        break;    
    }
    col.a = 0.8f;
    m_Sprite.SetColor(new Color(col.r,col.g,col.b,col.a));
  }
  
  public void LoadTexture()
  {
    m_Texture = Resources.Load("Country/"+m_Infos.m_sTexName) as Texture2D;
    
    if (m_Texture != null)
    {
      m_Sprite.height = m_Texture.height;
      // Only the width is converted; IsInTexture scales a sprite x back to texel x when the two
      // widths differ.
      m_Sprite.width = Tools.ConvertWidthToIPhoneResolution(m_Texture.width);

      m_Sprite.gameObject.renderer.material.mainTexture = m_Texture;
      m_Sprite.gameObject.renderer.material.shader = Shader.Find("Transparent/Vertex Colored");   
      m_Sprite.gameObject.transform.localPosition = m_Infos.m_vPosition;

      m_Sprite.SetUVs(new Rect(0.0f, 0.0f, 1.0f, 1.0f));
    }
  }
  public void ShowHide(bool bIsShow)
  {
    m_Sprite.gameObject.SetActiveRecursively(bIsShow);
    // Reactivating the sprite also reactivates the flag, so side is reapplied to hide it again for
    // neutral regions. A hidden region keeps its flag hidden.
    if (bIsShow)
      UpdateCountrySide();
  }
  
  public bool IsInTexture(Vector2 vPos)
  {
    if (m_Texture != null )
    {
      float fPosX = vPos.x;
      if (m_Texture.width != m_Sprite.width)
      {
        // Maps sprite x back to texel x, e.g. sprite width 240 over texture 256: x 120 becomes
        // 128, capped at the texture's width minus one.
        fPosX = Mathf.Min(m_Texture.width-1, fPosX/m_Sprite.width*m_Texture.width);
      }
      // The y coordinate is used as a texel row unchanged. Any nonzero alpha counts as inside, and
      // with no texture loaded the result is false.
      Color colPix = m_Texture.GetPixel((int)fPosX,(int)vPos.y);
      return colPix.a != 0.0f;
    }
    return false;
  }
  
  public void ReplaceCountry()
  {
    // Puts the sprite back at the position read from the region data.
    m_Sprite.gameObject.transform.localPosition = m_Infos.m_vPosition;
  }
  
  public void PrintTexture()
  {
    string sLine = string.Empty;
    if (m_Texture != null )
    {
      // Walks every fourth row from the top down and every fourth column, logging "." for opaque
      // texels and a space otherwise, as a rough outline of the region.
      for (int i = m_Texture.height; i >= 0 ; i-=4 )
      {
        for (int j = 0; j < m_Texture.width ; j+=4 )
        {
          Color colPix = m_Texture.GetPixel(j,i);
          sLine = sLine + (colPix.a != 0.0f ? "." :" ");
        }
        sLine = sLine + "\n";       
      }
     
      Debug.Log(" ## " + m_Texture.name + "\n" + sLine);
    }
  }
}
