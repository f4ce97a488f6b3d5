/*
 * Checks how the offer-wall plugin parses its pipe-separated reward string. Entries split at
 * colons, those with an empty value or no colon are dropped, text after a second colon is cut off,
 * and a repeated key keeps its last value.
 */
using System.Collections.Generic;
using Xunit;

namespace Game.Tests
{
	public class OfferWallTests
	{
		[Fact]
		public void RewardStringKeepsFilledEntriesAndTheLastOfARepeatedKey()
		{
			Dictionary<string, string> reward = NorrodorUnityPlugin.ConvertRewardResult(
				"reward_trans_id:tx9|reward_id:7|reward_name:gem|user_id:|broken|reward_amount:5:extra|reward_id:8");

			Assert.Equal("tx9", reward[NorrodorUnityPlugin.RewardTransId]);
			Assert.Equal("8", reward[NorrodorUnityPlugin.RewardId]);
			Assert.Equal("gem", reward[NorrodorUnityPlugin.RewardName]);
			Assert.Equal("5", reward[NorrodorUnityPlugin.RewardAmount]);
			Assert.False(reward.ContainsKey(NorrodorUnityPlugin.UserId));
			Assert.Equal(4, reward.Count);
		}
	}
}
