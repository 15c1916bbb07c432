/*
 * Tracks when the hourly free-chips reward can next be claimed. Initialize restores resetTime from
 * the string kept in user data, ClaimHourlyReward claims through the data provider and then moves
 * resetTime one hour past now and saves it back, and AwaitingClaim compares resetTime with now.
 * Until one of these sets it, resetTime is DateTime.MinValue, so a claim counts as awaiting.
 */
using Belvinia.Entities;
using UnityEngine;
using System;

public class HourlyRewardManager
{
    public DateTime resetTime;


    public void Initialize()
    {
        if (!string.IsNullOrEmpty(Singleton<UserDataManager>.Instance.userData.freeChipsResetTime))
        {
            resetTime = DateTime.Parse(Singleton<UserDataManager>.Instance.userData.freeChipsResetTime);
        }
    }

    public void ClaimHourlyReward(Action<Exception> callback)
    {
        Action onFinish = delegate ()
        {
            resetTime = Singleton<UserDataManager>.Instance.GetCurrentTime().AddHours(1);

            Singleton<UserDataManager>.Instance.userData.freeChipsResetTime = resetTime.ToString();

            if (callback != null)
                callback(null);
        };
        Singleton<DataProviders>.Instance.belvinia.ClaimHourlyReward(
            delegate (PeriodicReward reward)
            {
                onFinish();
            }, delegate (Exception e)
            {
                // A 400 status still runs onFinish, so the one-hour wait restarts; any other error
                // reaches callback and leaves resetTime unchanged.
                if (e is Belvinia.BaseException && ((Belvinia.BaseException)e).Status == 400)
                    onFinish();
                else if (callback != null)
                    callback(e);
            });
    }

    public bool AwaitingClaim()
    {
        if (Singleton<UserDataManager>.Instance.GetCurrentTime() > resetTime)
        {
            return true;
        }
       return (resetTime - Singleton<UserDataManager>.Instance.GetCurrentTime()).Ticks <= 0;
    }
}
