/*
 * Base component for an enemy that wraps an optional SuperSprite in m_sprites. Every animation
 * query or command first checks that sprite for null and otherwise returns a neutral value such as
 * false, 0 or -1. It also converts the local position into screen coordinates whose origin is the
 * lower-left corner, and shows or hides the object through its active flag.
 */
using UnityEngine;

public class Enemy : MonoBehaviour
{
    // Attributes
    protected SuperSprite m_sprites;
    /// <summary>
    /// Neither field is assigned in this class; both keep their defaults unless set elsewhere.
    /// </summary>
    protected bool m_bIsDead;

    // Methods
    public bool IsDead()
    {
        return m_bIsDead;
    }

    //////////////

    public bool IsAnimating()
    {
        if (m_sprites != null)
        {
            return m_sprites.IsAnimating();
        }
        return false;
    }

    /// <summary>
    /// The return value tells the caller whether a stop was actually issued.
    /// </summary>
    public bool Stop()
    {
        if (m_sprites != null)
        {
            m_sprites.StopAnim();
            return true;
        }
        return false;
    }

    /// <summary>
    /// Progress through the current animation from 0 to 1: frame 3 of 12 gives 0.25, a stopped
    /// animation gives 1, and no sprite or a current sprite that is not a PackedSprite gives 0.
    /// </summary>
    public float GetAnimationRatio()
    {
        if (m_sprites != null && m_sprites.GetCurAnim() != null)
        {
            PackedSprite sprite = m_sprites.CurrentSprite as PackedSprite;
            if (sprite != null)
            {
                if (sprite.IsAnimating())
                {
                    return (float)sprite.GetCurAnim().GetCurPosition() / sprite.GetCurAnim().GetFrameCount();
                }
                else
                {
                    return 1.0f; // Animation finished
                }
            }
        }

        return 0.0f;
    }

    /// <summary>
    /// Returns -1 when there is no sprite or no current animation.
    /// </summary>
    public int GetAnimationIndex()
    {
        if (m_sprites != null && m_sprites.GetCurAnim() != null)
        {
            SuperSpriteAnim anim = m_sprites.GetCurAnim();
            if (anim != null)
            {
                return anim.GetCurAnim();
            }
        }

        return -1;
    }

    //////////////
    public virtual float GetX()
    {
        // Local position is measured from the screen centre, so adding half the width moves the
        // origin to the left edge: with width 1024, x -512 becomes 0.
        return (transform.localPosition.x + (SuperCamera.ScreenSize.width * 0.5f));
    }

    public virtual float GetY()
    {
        return (transform.localPosition.y + (SuperCamera.ScreenSize.height * 0.5f));
    }

    public float GetScale()
    {
        return transform.localScale.x;
    }

    //////////////

    public virtual void Appear(bool bRecursive)
    {
        // The recursive form also changes every child; the plain form sets only this object's own
        // flag.
        if (bRecursive)
        {
            gameObject.SetActiveRecursively(true);
        }
        else
        {
            gameObject.active = true;
        }
    }

    public virtual void Disappear(bool bRecursive)
    {
        if (bRecursive)
        {
            gameObject.SetActiveRecursively(false);
        }
        else
        {
            gameObject.active = false;
        }
    }

    /// <summary>
    /// Reads only this object's own flag, not the state of its children.
    /// </summary>
    public bool IsVisible()
    {
        return gameObject.active;
    }

    //////////////

    public void OnPause()
    {
        if (m_sprites != null)
        {
            m_sprites.PauseAnim();
        }
    }

    public void OnResume()
    {
        if (m_sprites != null)
        {
            m_sprites.UnpauseAnim();
        }
    }
}
