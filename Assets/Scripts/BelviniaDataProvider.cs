using Belvinia;
using System;
using System.Collections.Generic;
using Belvinia.Services;
#if UNITY_WEBGL
using Belvinia.WebGL;
#endif
using Belvinia.Managers;
using Belvinia.Entities;
using static Belvinia.Entities.Inventory;
using UnityEngine;
using Item = Belvinia.Entities.Item;

public class BelviniaDataProvider<T> : GenericDataProvider<T> where T :
BelviniaData, new()
{
    public BelviniaLeaderboardManager<T> leaderboardManager =
        new BelviniaLeaderboardManager<T>();

    public void GetTime(Action<DateTime> callback, Action<Exception> error)
    {
        UtilsService.Instance.GetTime(callback, error);
    }

    private LoginData GetBelviniaLogin(string name, string password)
    {
        var autoEmail = name.Replace(".", "_") + "@selrolor.example";
        return new LoginData { email_address = autoEmail, password = password };
    }

    public override void Login(string name, string password,
        Action callback, Action<Exception> error)
    {
        #region Auto Login
        if (name == string.Empty)
        {
            name = GetUniqueId.GetDeviceUniqueId()+"2";
            password = GetUniqueId.GetDeviceUniqueId()+"2";
        }
        #endregion
        if (isLoggedIn)
        {
            if (callback != null)
            {
                callback();
            }
            return;
        }

        var loginData = GetBelviniaLogin(name, password);

        Action login = null;
        login = delegate ()
        {
            SessionsService.Instance.Login(loginData,
            // Success login
            delegate (Session session)
            {
                isLoggedIn = true;
                callback();
            },
            // Login fails
            delegate (Exception exception)
            {
                Debug.Log(exception.ToString());
                Account account = new Account
                {
                    password = loginData.password,
                    fullname = loginData.email_address,
                    email_address = loginData.email_address
                };
                AccountsService.Instance.Create(account,
                        // Account creation success
                        delegate (Account subject)
                        {
                            login();
                        },
                        // Account creation fail
                        delegate (Exception acc_e)
                        {
                            error(acc_e);
                        }, true);
            });
        };

        login();
    }

    public void GetMyMessages(Action<Message[]> callback, Action<Exception> error)
    {
        MessagesService.Instance.GetMyMessages(callback, error, true);
    }

    public void DeleteMessage(string messageId, Action callback, Action<Exception> error)
    {
        MessagesService.Instance.Delete(
            messageId,
            callback,
            error);
    }

    public void ClaimReward(string messageId, Action callback, Action<Exception> error)
    {
        MessagesService.Instance.Delete(
            messageId,
            callback,
            error);
    }

    public void GetDailyRewardConfig(Action<Dictionary<string, object>> callback, Action<Exception> error)
    {
        ResourcesService.Instance.GetByLabel<DailyRewardResource>
        (
            "ConfigurableDailyRewardSettings",
            (DailyRewardResource[] resources) =>
            {
                if (resources != null && resources.Length > 0)
                {
                    callback(resources[0].content);
                }
                else
                {
                    error.Invoke(new Exception("No config"));
                }
            },
            error
        );
    }

    public void GetDayInDailyRewards(Action<int> callback, Action<Exception> error)
    {
        PeriodicRewardService.Instance.GetDailyRewardProgress((progress) =>
        {
            Debug.Log("GetDayInDailyRewards " + progress);
            callback.Invoke(progress);
        }, (ex) =>
        {
            Debug.LogError(ex);
            error.Invoke(ex);
        });
    }

    public void GetTimeToNextDailyReward(Action<TimeSpan> callback, Action<Exception> error)
    {
        GetTime(
            (DateTime serverTime) =>
            {
                PeriodicRewardService.Instance.GetDailyRewardResetTime((PeriodicRewardResetInfo resetInfo) =>
                 {
                     callback(resetInfo.reset_time - resetInfo.current_time);
                 }, (ex) =>
                 {
                     Debug.LogError(ex);
                     if (error != null)
                         error(ex);
                 });
            },
            error
        );
    }
    public void GetTimeToNextHourlyReward(Action<DateTime> callback, Action<Exception> error)
    {

        GetTime(
            (DateTime serverTime) =>
            {
                PeriodicRewardService.Instance.GetHourlyRewardResetTime((PeriodicRewardResetInfo resetInfo) =>
                {
                    callback(resetInfo.reset_time);
                }, (ex) =>
                {
                    if (error != null)
                        error(ex);
                });
            },
            error
        );
    }

    public void ClaimDailyReward(Action<PeriodicReward> callback, Action<Exception> error)
    {
        PeriodicRewardService.Instance.GetDailyReward(callback, error);
    }

    public void ClaimHourlyReward(Action<PeriodicReward> callback, Action<Exception> error)
    {
        PeriodicRewardService.Instance.GetHourlyReward(callback, error);
    }

    public void LoginWithFacebook(string facebookId, string token, Action callback, Action<Exception> error)
    {
        isLoggedIn = false;
        Action onSuccess = delegate ()
        {
            isLoggedIn = true;
            callback();
        };

        Action<Action, Action<Exception>> loginToDeviceAccount = delegate (Action c, Action<Exception> e)
        {
            if (SessionsService.Instance.CurrentSession == null)
            {
                Login(string.Empty, string.Empty, c, e);
            }
            else
            {
                c();
            }
        };
        Action<Action, Action<Exception>> attachToCurrent = delegate (Action c, Action<Exception> e)
        {
            AttachToFacebook(facebookId, token, c, e);
        };

        Action<Action, Action<Exception>> loginToExisting = delegate (Action c, Action<Exception> e)
        {
            var loginData = new OAuthLoginData
            {
                access_token = token,
                auto_create_account = false,
                user_id = facebookId,
                provider_name = "facebook"
            };
            SessionsService.Instance.Login(loginData,
                delegate (Session s)
                {
                    c();
                },
                delegate (Exception e2)
                {
                    e(e2);
                }
            );
        };

        Action<Action, Action<Exception>> loginToNew = delegate (Action c, Action<Exception> e)
        {
            var loginData = new OAuthLoginData
            {
                access_token = token,
                auto_create_account = true,
                user_id = facebookId,
                provider_name = "facebook"
            };
            SessionsService.Instance.Login(loginData,
                delegate (Session s)
                {
                    c();
                },
                e);
        };

        loginToExisting(onSuccess, delegate (Exception e1)
        {
            var pe = e1 as BaseException;
            if (e1 is ServerUnreachableException || pe == null || pe.Status != (uint)System.Net.HttpStatusCode.Forbidden)
            {
                error(e1);
                return;
            }
            loginToDeviceAccount(delegate ()
                {
                    attachToCurrent(onSuccess, delegate (Exception e2)
                    {
                        var pe1 = e2 as BaseException;
                        if (e2 is ServerUnreachableException || pe1 == null || pe1.Status != (uint)System.Net.HttpStatusCode.MethodNotAllowed)
                        {
                            error(e2);
                            return;
                        }
                        loginToNew(onSuccess, error);
                    });
                }, error);

        });
    }

    protected void AttachToFacebook(string facebookId, string token, Action callback, Action<Exception> error)
    {
        OAuthService.Instance.EnableAuthorization("facebook", facebookId, token,
            delegate (OAuthAccount account)
            {
                callback();
            },
            error
            );
    }

    public override void Logout(Action callback)
    {
        if (!isLoggedIn)
        {
            if (callback != null)
            {
                callback();
            }
            return;
        }
        isLoggedIn = false;
        SessionsService.Instance.Logout(callback);
    }

    private Dictionary<string, LadderData> AdaptLadderDataLoader(object src)
    {
        if(src == null)
        {
            return new Dictionary<string, LadderData>();
        }
        if(!(src is Dictionary<string, object>))
        {
            return new Dictionary<string, LadderData>();
        }
        Dictionary<string, LadderData> res = new Dictionary<string, LadderData>();
        foreach (var item in (src as Dictionary<string, object>))
        {
            if (item.Value is Dictionary<string, object>)
            {
                LadderData ld = new LadderData();
                ld.Data = (Dictionary<string, object>)(item.Value);
                res[item.Key] = ld;
            }
        }
        return res;
    }

    public override void GetData(Action<T> callback,
        Action<Exception> error)
    {
        if (!isLoggedIn)
        {
            error(new Exception("Login Before"));
            return;
        }

        Action<Profile> onProfileLoaded = delegate (Profile p)
        {
            ProfilesService.Instance.CurrentProfile = p;
            T data = new T();
            data.id = p.id;
            data.name = p.name;
            object ladders = null;
            p.properties.TryGetValue("ladders", out ladders);
            p.properties.Remove("ladders");
            BelviniaSerializer.FromDictionary(data, p.properties);
            (data as UserData).ladders = AdaptLadderDataLoader(ladders);
            data.OnLoaded();
            callback(data);
        };
        ProfilesService.Instance.Get<Profile>(
            delegate (Profile[] profiles)
            {
                if (profiles != null && profiles.Length > 0)
                {
                    onProfileLoaded(profiles[0]);
                }
                else
                {
                    ProfilesService.Instance.Create<Profile>(new TemplatedProfile { profile_template = "PT_NEWUSER", name = "User_" + UnityEngine.Random.Range(0, 100000) }, delegate (Profile p)
                    {
                        onProfileLoaded(p);
                    }, delegate (Exception e)
                    {
                        Debug.Log("Failed To Create profile");
                        if (error != null)
                            error(e);
                    });
                }

            }, error
        );
    }

    public void AddFriendsByFacebookIds(string userId, List<string> facebookIds,
        Action callback, Action<Exception> error)
    {
        var criteria = new Criteria();

        criteria.Filters.AddSimpleValueFilter("facebookId", facebookIds);
        GetUsersDataByCriteria(criteria, delegate (T[] datas)
        {
            List<string> ids = new List<string>();
            foreach (var d in datas)
            {
                ids.Add(d.id);
            }
            if (!ids.Contains(userId))
            {
                ids.Add(userId);
            }
            FriendsManager.Instance.Synchronize(ids, callback, error);
        }, error);
    }

    public void GetUsersDataByCriteria(Criteria criteria, Action<T[]> callback,
        Action<Exception> error)
    {
        if (!isLoggedIn)
        {
            error(new Exception("Login Before"));
            return;
        }
        ProfilesService.Instance.Get<Profile>(criteria,
            delegate (Profile[] profiles)
            {
                List<T> datas = new List<T>();
                if (profiles != null && profiles.Length > 0)
                {
                    foreach (Profile p in profiles)
                    {
                        T data = new T();
                        data.id = p.id;
                        data.name = p.name;
                        BelviniaSerializer.FromDictionary(data, p.properties);
                        data.OnLoaded();
                        datas.Add(data);
                    }
                }
                callback(datas.ToArray());
            }, error);
    }

    private Dictionary<string, object> AdaptLadderDataSaver(Dictionary<string, LadderData> src)
    {
        Dictionary<string, object> res = new Dictionary<string, object>();
        if (src == null)
        {
            return res;
        }
        foreach (var item in src)
        {
            res[item.Key] = item.Value.ToDictionary();
        }
        return res;
    }

    public override void SaveData(T profileData, Action callback, Action<Exception> error)
    {
        if (!isLoggedIn)
        {
            error(new Exception("Login Before"));
            return;
        }
        Profile p = new Profile();
        p.id = profileData.id;
        p.name = profileData.name;
        profileData.OnSaving();
        p.properties = BelviniaSerializer.ToDictionary(profileData, p.properties);
        Dictionary<string, LadderData> ladders = (profileData as UserData).ladders;
        p.SetKeyValueProperty("ladders", AdaptLadderDataSaver(ladders));
        if (string.IsNullOrEmpty(p.id))
        {
            ProfilesService.Instance.Create<Profile>(new TemplatedProfile { profile_template = "PT_NEWUSER", name = "User_" + UnityEngine.Random.Range(0, 100000), properties = p.properties }, (Profile newProfile) =>
            {
                profileData.id = newProfile.id;
                callback();
            }, error);
        }
        else
        {
            ProfilesService.Instance.Update(p.id, p, error, callback);
        }
    }

    public void GetAllUsersData(Action<T[]> callback, Action<Exception> error)
    {
        if (!isLoggedIn)
        {
            error(new Exception("Login Before"));
            return;
        }
        ProfilesService.Instance.Get<Profile>(new Criteria(),
            delegate (Profile[] profiles)
            {
                List<T> datas = new List<T>();
                if (profiles != null && profiles.Length > 0)
                {
                    foreach (Profile p in profiles)
                    {
                        T data = new T();
                        data.id = p.id;
                        data.name = p.name;
                        BelviniaSerializer.FromDictionary(data, p.properties);
                        datas.Add(data);
                    }
                }
                callback(datas.ToArray());
            }, error);
    }

    public void GetSettings(Action<FileHandler[]> callback, Action<Exception> error)
    {
        if (!isLoggedIn)
        {
            error(new Exception("Login Before"));
            return;
        }
        var criteria = new Criteria();
        ResourcesService.Instance.Get(criteria,
            delegate (Belvinia.Entities.FileHandler[] fhList)
            {
                Action checkFinish = delegate ()
                {
                    bool finished = true;
                    foreach (FileHandler fh in fhList)
                    {
                        if (fh.DownloadProgress < 100)
                        {
                            finished = false;
                        }
                    }
                    if (finished)
                    {
                        callback(fhList);
                    }
                };
                foreach (FileHandler fh in fhList)
                {
                    fh.DownloadContent(checkFinish, error);
                }
                if (fhList.Length == 0)
                {
                    checkFinish();
                }
            }, error);
    }

    /*
     * Inventory
     */
    public void GetInventory(Action<ItemsCollection> callback, Action<Exception> error)
    {
        if (!isLoggedIn)
        {
            error(new Exception("Login Before"));
            return;
        }
        var criteria = new Criteria();
        InventoryService.Instance.GetMyInventory((ItemsCollection items) =>
        {
            callback(items);
        }, error);
    }

    public void AddItem(ItemsCollection items, Action callback, Action<Exception> error)
    {
        InventoryService.Instance.AddItemsToMyInventory(items, (bool b) =>
        {
            if (callback != null)
                callback();
        }, error);
    }

    public void RemoveItem(ItemsCollection items, Action callback, Action<Exception> error)
    {
        InventoryService.Instance.RemoveItemsFromMyInventory(items, (bool b) =>
        {
            callback();
        }, error);
    }

    public void AddItem(string id, uint amount, Action callback, Action<Exception> error)
    {
        InventoryService.Instance.AddItemToMyInventory(id, amount, (bool b) =>
        {
            callback();
        }, error);
    }

    public void RemoveItem(string id, uint amount, Action callback, Action<Exception> error)
    {
        InventoryService.Instance.RemoveItemFromMyInventory(id, amount, (bool b) =>
        {
            callback();
        }, error);
    }

    public void BuyItem(string name, Price price, Action callback, Action<Exception> error)
    {
        TransactionService.Instance.BuyItem(name, price, delegate (BuyTransaction t)
        {
            callback();
        }, error, 1, null);
    }

    public void GetItems(Action<Item[]> callback, Action<Exception> error)
    {
        if (!isLoggedIn)
        {
            error(new Exception("Login Before"));
            return;
        }
        var criteria = new Criteria();
        ResourcesService.Instance.Get(criteria,
            delegate (Belvinia.Entities.Item[] items)
            {
                callback(items);
            }, error);
    }

    public void GetCurrencies(Action<Currency[]> callback, Action<Exception> error)
    {
        if (!isLoggedIn)
        {
            error(new Exception("Login Before"));
            return;
        }
        var criteria = new Criteria();
        ResourcesService.Instance.Get(criteria,
            delegate (Belvinia.Entities.Currency[] items)
            {
                callback(items);
            }, error);
    }

    public void GetItemPackages(Action<ItemPackage[]> callback, Action<Exception> error)
    {
        if (!isLoggedIn)
        {
            error(new Exception("Login Before"));
            return;
        }
        var criteria = new Criteria();
        ResourcesService.Instance.Get(criteria,
            delegate (Belvinia.Entities.ItemPackage[] items)
            {
                callback(items);
            }, error);
    }
}
