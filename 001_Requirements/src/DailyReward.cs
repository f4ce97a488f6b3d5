/*
 * Tracks whether the daily login reward was claimed, and saves that flag with a claim-day counter
 * and timestamp in binary form.
 */
using System.IO;
using UnityEngine;
using System;
using Utils;

public class DailyReward : Savable
{
	public int consecutiveClaimDays = 0;
	public bool claimed = false;
	public DateTime lastUpdateTime = DateTime.MinValue;
	
	public bool Claim()
	{
		// Reset runs first so a new day's first login reopens the reward before the claimed check.
		RewardUpdate();
		
		if (!claimed)
		{
			claimed = true; 
			return true;
		}
		return false;
	}
	
	public void RewardUpdate()
	{
		// Clears claimed whenever login_today_first is at least 1.
		if( DataManager.Inst.PlayerData.login_data.login_today_first >= 1 )
		{
			claimed = false;
		}
	}
	
	public void WriteSaveData(BinaryWriter writer)
	{
		// ReadSaveData must read fields in this exact order.
		BinarySaveUtils.WriteDateTime(lastUpdateTime, writer);
		writer.Write(consecutiveClaimDays);
		writer.Write(claimed);
	}
	
	public void ReadSaveData(BinaryReader reader)
	{
		lastUpdateTime = BinarySaveUtils.ReadDateTime(reader);
		consecutiveClaimDays = reader.ReadInt32();
		claimed = reader.ReadBoolean();
	}
}
