/*
 * Scrolls a sprite's texture window at a fixed rate in pixels per second. Start records the
 * sprite's current lower-left pixel as the origin and zeroes the clock. Each Update adds the frame
 * time and computes origin plus rate times elapsed for each moving axis. The offset is then
 * written either into a clip's start, followed by a UV rebuild, or straight into the sprite's
 * lower-left pixel. ResetAccumulatedTime re-bases the scroll on wherever the sprite currently is.
 */
using UnityEngine;

public class AnimateBkg : MonoBehaviour
{
    // Inpector Vars ///////////////////
    public Sprite   m_sprite;
    /// <summary>
    /// Scroll speed in pixels per second on each axis; a zero vector turns the whole Update off.
    /// </summary>
    public Vector2  m_v2OffsetBySecond  = Vector2.zero;
    /// <summary>
    /// Negative means move the sprite's lower-left pixel directly; zero or more indexes a clip of
    /// the sprite's first animation.
    /// </summary>
    public int      m_nNumClipToAnim    = -1;


    // Channes vars ///////////////////
    float m_fInitialOffsetX;
    float m_fInitialOffsetY;
    /// <summary>
    /// Seconds since the last reset, so each offset is computed from the origin rather than added
    /// frame by frame.
    /// </summary>
    float m_fAccumulatedTime;


    // ************************************************************************* /
    // Start
    // ************************************************************************* /
    void Start()
    {
        ResetAccumulatedTime();
    }


    // ************************************************************************* /
    // Update
    // ************************************************************************* /
    void Update()
    {
        if ( m_sprite != null && m_v2OffsetBySecond != Vector2.zero)
        {
            m_fAccumulatedTime += Time.deltaTime;

            // An index past the clip count does nothing at all, because the else branch is not
            // reached either.
            if (m_nNumClipToAnim >= 0 && m_sprite.animations.Length > 0)
            {
                if ( m_nNumClipToAnim < m_sprite.animations[0].clips.Length )
                {
                    UVAnimation_Auto uvAnim = m_sprite.animations[0].clips[m_nNumClipToAnim];
                    if( uvAnim != null )
                    {
                        float fOffsetX = m_sprite.lowerLeftPixel.x;
                        float fOffsetY = m_sprite.lowerLeftPixel.y;

                        // An axis whose rate is zero keeps the sprite's current lower-left value
                        // instead of the stored origin.
                        if (m_v2OffsetBySecond.x != 0)
                        {
                            fOffsetX = (m_fInitialOffsetX + (m_v2OffsetBySecond.x * m_fAccumulatedTime));
                        }

                        if (m_v2OffsetBySecond.y != 0)
                        {
                            fOffsetY = (m_fInitialOffsetY + (m_v2OffsetBySecond.y * m_fAccumulatedTime));
                        }

                        uvAnim.start.x = fOffsetX;
                        uvAnim.start.y = fOffsetY;

                        // The clip start alone changes nothing visible until the animation's UVs
                        // are rebuilt from it.
                        m_sprite.animations[0].BuildUVAnim( m_sprite );
                    }
                }
            }
            else
            {
                float fOffsetX = m_sprite.lowerLeftPixel.x;
                float fOffsetY = m_sprite.lowerLeftPixel.y;

                if (m_v2OffsetBySecond.x != 0)
                {
                    fOffsetX = (m_fInitialOffsetX + (m_v2OffsetBySecond.x * m_fAccumulatedTime));
                }

                if (m_v2OffsetBySecond.y != 0)
                {
                    fOffsetY = (m_fInitialOffsetY + (m_v2OffsetBySecond.y * m_fAccumulatedTime));
                }

                // Flooring does not lose progress because the offset is rebuilt from the origin
                // each frame: origin x 0 at 10 px/s gives 2.5 → 2 at 0.25 s, then 5 at 0.5 s.
                m_sprite.SetLowerLeftPixel( Mathf.FloorToInt(fOffsetX), Mathf.FloorToInt(fOffsetY) );
            }
        }
    }


    // ************************************************************************* /
    // ResetAccumulatedTime
    // ************************************************************************* /
    public void ResetAccumulatedTime()
    {
        if( m_sprite != null )
        {
            // With no sprite the previous origin is kept and only the clock is cleared.
            m_fInitialOffsetX = m_sprite.lowerLeftPixel.x;
            m_fInitialOffsetY = m_sprite.lowerLeftPixel.y;
        }

        m_fAccumulatedTime = 0;
    }
}
