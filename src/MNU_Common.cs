/*
 * Plays menu sound effects from a clip array through one audio source, applying the saved effects
 * volume on each call and ignoring a missing source or an index outside the array.
 */
using UnityEngine;

public class MNU_Common : MonoBehaviour
{
	public AudioClip[] m_audioArray;
	public AudioSource m_audioSrc;

	public void PlaySfx(int nSfxIdx)
	{
		if (m_audioSrc != null && nSfxIdx >= 0 && nSfxIdx < m_audioArray.Length)
		{
			m_audioSrc.volume = GameSingleton.Instance.saveData.m_OptionsInfo.fSfxVolume;
			m_audioSrc.PlayOneShot(m_audioArray[nSfxIdx]);
		}
	}

	public void PlayOnlySfx(int nSfxIdx)
	{
		if (m_audioSrc != null && nSfxIdx >= 0 && nSfxIdx < m_audioArray.Length)
		{
			m_audioSrc.volume = GameSingleton.Instance.saveData.m_OptionsInfo.fSfxVolume;
			// Unlike PlayOneShot, setting the clip and calling Play replaces whatever is sounding,
			// so IsPlayingSfx reports this sound.
			m_audioSrc.clip = m_audioArray[nSfxIdx];
			m_audioSrc.Play();
		}
	}

	public bool IsPlayingSfx()
	{
		if (m_audioSrc != null)
		{
			return m_audioSrc.isPlaying;
		}
		return false;
	}
}
