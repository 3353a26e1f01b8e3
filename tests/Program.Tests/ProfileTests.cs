/*
 * Checks that Profile's getters and setters without a scope flag take the scope from the key:
 * music volume and language are shared by all players, while game mode and level lines belong to
 * one player, so a newly created second player sees them unset but keeps the volume.
 */
using UnityEngine;
using Xunit;

public class ProfileTests : TestBase
{
	[Fact]
	public void FormsWithoutTheFlagTakeTheScopeFromTheKey()
	{
		NewLocalization();
		Profile.SetFloat(Profile.Keys.VolumeMusic, 0.25f);
		Profile.SetInt(Profile.Keys.MultilanguageTicLang, 2);
		Assert.Equal(0.25f, Profile.GetFloat(Profile.Keys.VolumeMusic, false));
		Assert.Equal(2, Profile.GetInt(Profile.Keys.MultilanguageTicLang, false));

		Profile.SetBool(Profile.Keys.GameModeNoTime, true);
		Profile.SetLineBool(Profile.Keys.LevelEnd, 4, true, Profile.MAX_LEVEL);
		Assert.True(Profile.GetBool(Profile.Keys.GameModeNoTime, true));
		Assert.True(Profile.GetLineBool(Profile.Keys.LevelEnd, true)[4]);
		Assert.False(PlayerPrefs.HasKey("GameModeNoTime"));

		Profile.CreatePlayer("Second", 1);
		Assert.False(Profile.GetBool(Profile.Keys.GameModeNoTime));
		Assert.False(Profile.GetLineBool(Profile.Keys.LevelEnd)[4]);
		Assert.Equal(0.25f, Profile.GetFloat(Profile.Keys.VolumeMusic));
	}
}
