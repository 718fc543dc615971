/*
 * Checks an Enemy's animation index and ratio through its SuperSprite, and that pausing the engine
 * holds the ratio. It also checks the enemy's screen position, visibility and stopping.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

public class EnemyTests : GameTest
{
	[Fact]
	public void EnemyAnimationPauseAndResume()
	{
		Enemy enemy = new GameObject("Enemy").AddComponent<Enemy>();
		Assert.Equal(-1, enemy.GetAnimationIndex());
		Assert.Equal(0.0f, enemy.GetAnimationRatio());
		SuperSprite sprites = new GameObject("Sprites").AddComponent<SuperSprite>();
		sprites.transform.parent = enemy.transform;
		sprites.animations = new SuperSpriteAnim[] { new SuperSpriteAnim(), new SuperSpriteAnim() };
		sprites.animations[0].sprite = NewPackedSprite("Walk", sprites.transform);
		sprites.animations[1].sprite = NewPackedSprite("Die", sprites.transform);
		sprites.animations[1].nSpriteAnim = 1;
		// m_sprites is private, so reflection links the SuperSprite to the enemy.
		typeof(Enemy).GetField("m_sprites", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(enemy, sprites);

		sprites.PlayAnim(1);
		Assert.Equal(1, enemy.GetAnimationIndex());
		Assert.False(sprites.animations[0].sprite.gameObject.active);
		Host.Step(6);
		Assert.Equal(0.25f, enemy.GetAnimationRatio());

		EnemyActions actions = new EnemyActions(enemy);
		Engine.Instance.Pause();
		actions.OnPause();
		Host.Step(30);
		// While the engine is paused, 30 steps leave the ratio where it was.
		Assert.Equal(0.25f, enemy.GetAnimationRatio());
		Engine.Instance.Resume();
		actions.OnResume();
		Assert.Equal(1.0f, (float)Private(actions, "m_fActionStartTime"), 3);
		Host.Step(30);
		Assert.Equal(1.0f, enemy.GetAnimationRatio());

		// Centre-origin positions become screen positions from the corner.
		Assert.Equal(512.0f, enemy.GetX());
		Assert.Equal(384.0f, enemy.GetY());
		// Disappear hides the enemy but leaves its sprites' game object active.
		enemy.Disappear(false);
		Assert.False(enemy.IsVisible());
		Assert.True(sprites.gameObject.active);
		enemy.Appear(true);
		Assert.True(enemy.IsVisible());
		Assert.True(enemy.Stop());
	}
}
