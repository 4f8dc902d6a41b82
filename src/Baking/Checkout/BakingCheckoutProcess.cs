/*
 * Runs one counter sale in two phases. ProcessClients runs first and synchronously: it keeps
 * spawning clients while ShouldSpawnNewClient allows, and each client takes its cakes out of the
 * stand's list. Those cakes are cut into guest portions, and every portion is scored into the
 * player's social reactions and stored in usedGuestPortions and SoldPastriesData. After the camera
 * fade-in, CakeSellingCoroutine inverts the portions into a per-cake map and sells each cake in
 * turn: icon marker, income, score, particles and statistics, then the cake is destroyed, with a
 * pause between cakes unless skipping. When the coroutine or a skip finishes, ExitProcess unlocks
 * the camera, and OnExitProcess clears IsSelling and fires the registered end callbacks.
 */
using System.Collections;
using System;
using UnityEngine;
using System.Linq;
using System.Collections.Generic;
using WIUtils;

using Stats = BC.GamingPlatforms.GamingPlatformManager.StatsAchievements;
/// <summary>
/// // Managing all process to complete the cake selling
/// </summary>
namespace Baking.Checkout
{
    internal class BakingCheckoutProcess : MonoBehaviour
    {

        #region Resources

        /// <summary>
        /// Template cloned for each reaction icon; clones are parented to canvasObject's transform,
        /// so canvasObject must be assigned whenever a marker is spawned, including in Awake when
        /// the initial pool size is above zero.
        /// </summary>
        [SerializeField]
        IconMarker iconMarkerTemplate;
        [SerializeField]
        GameObject smallSellParticle, mediumSellParticle, bigSellParticle;
        
        #endregion

        /// <summary>
        /// Number of hidden markers created in Awake; once ProcessMarker has used them all, it
        /// creates further markers that are already visible.
        /// </summary>
        [SerializeField]
        private int initialNumberOfMarkers = 0;

        /// <summary>
        /// Seconds the coroutine waits after the last cake before calling its completion callback;
        /// this wait also happens during a skip.
        /// </summary>
        [SerializeField]
		private float waitTimeAfterAnimation = 3f;

        [SerializeField]
		private Canvas canvasObject;

        /// <summary>
        /// Multicast callbacks collected from each BeginCheckoutProcess call and fired together, once,
        /// by OnExitProcess, which clears them first.
        /// </summary>
        Action InvokeOnEndCheckoutEnd;

        /// <summary>
        /// Handle of the running CakeSellingCoroutine; it is set back to null when the coroutine
        /// ends, which makes CanStopSelling false.
        /// </summary>
        Coroutine sellingCoroutine;

        BakeryRankingTier playerTierOnCheckoutEntry;

        /// <summary>
        /// Marker pool consumed in order through markerIndex, which only ever grows.
        /// </summary>
        List<IconMarker> spawnedIconMarkers = new List<IconMarker>();

        /// <summary>
        /// Every portion scored by AddUnitScore during ProcessClients; it is rebuilt for each
        /// checkout and later inverted by ConvertGuestPortionsToCakeDictionary.
        /// </summary>
        List<GuestPortion> usedGuestPortions = new List<GuestPortion>();

        /// <summary>
        /// Latest hashtag set picked by GenerateNewDailyHashtagCollection; each new client is built
        /// from it.
        /// </summary>
        List<string> dailyHashtagsCollection;

        /// <summary>
        /// Average hashtag match at which SelectBestPortionForGuest stops looking for a better
        /// portion.
        /// </summary>
        const float hashtagCountNeededToSatisfiedGuest = 3f;

        /// <summary>
        /// One record per client ID, filled with hashtags and reactions in ProcessClients and with
        /// income and score during the coroutine; cleared when each checkout begins.
        /// </summary>
        public List<BakingCheckoutSoldPastriesData> SoldPastriesData
        {
            get;
            set;
        } = new List<BakingCheckoutSoldPastriesData>();

        public BakingCheckoutCamera CheckoutCameraManager { get; private set; }

        /// <summary>
        /// True from BeginCheckoutProcess until OnExitProcess runs.
        /// </summary>
        public bool IsSelling { get; private set; }

        public bool CanStopSelling => IsSelling && sellingCoroutine != null;

        /// <summary>
        /// Map from each sold cake to every portion that holds a part of it, built when the
        /// coroutine starts.
        /// </summary>
        Dictionary<Cake, HashSet<GuestPortion>> allCakesToSell;

        int markerIndex;

        #region Life Cycle

        void Awake()
        {
            SetReferences();
            SpawnIconMarkers();
        }

        void SetReferences()
        {
            CheckoutCameraManager = GetComponent<BakingCheckoutCamera>();
        }

        void SpawnIconMarkers()
        {
            for(int i = 0; i < initialNumberOfMarkers; i++)
            {
                SpawnSingleIconMarker(false);
            }
        }

        void SpawnSingleIconMarker(bool visible)
        {
            IconMarker clonedMarker = Instantiate(iconMarkerTemplate, canvasObject.transform).GetComponent<IconMarker>();
            clonedMarker.gameObject.SetActive(visible);
            spawnedIconMarkers.Add(clonedMarker);
        }

        #endregion

        #region Main flow

        /// <summary>
        /// Begin Checkout Process
        /// </summary>
        /// <param name="standToLockOn"></param>
        /// <param name="FadeInBlackOnEnd"></param>
        /// <param name="onEnd"></param>
        public void BeginCheckoutProcess(BakingCheckoutStand standToLockOn, bool FadeInBlackOnEnd = false, Action onEnd = null)
        {
            // Without the camera component nothing starts, and IsSelling and SoldPastriesData keep
            // their previous state.
            if (CheckoutCameraManager == null)
                return;

            SoldPastriesData.Clear();
            InvokeOnEndCheckoutEnd += onEnd;

            IsSelling = true;

            Game.Services.GetService<BakingService>()?.OthersEvents?.NotifyPastrySaleProcessBegan();

            // All scoring happens here, before the fade-in starts, and it removes the chosen cakes
            // from the stand's list; the coroutine later only plays back these results.
            ProcessClients(standToLockOn.Cakes);
            BeginEndCheckoutProcess(standToLockOn, FadeInBlackOnEnd);
        }

        private void BeginEndCheckoutProcess(BakingCheckoutStand standToLockOn, bool FadeInBlackOnEnd = false)
        {
            CheckoutCameraManager?.FadeIn(standToLockOn, () =>
            {
                sellingCoroutine = StartCoroutine(CakeSellingCoroutine(() =>
                {
                    // A skip has already called ExitProcess, so it is not called a second time
                    // here.
                    if (!IsSkipping)
                    {
                        ExitProcess(FadeInBlackOnEnd, OnExitProcess);
                    }
                }));
            });
        }

        public void ExitProcess(bool stayBlackOnEnd = false, Action onEnd = null)
        {
            if (CheckoutCameraManager != null)
            {

                // onEnd runs only after the camera has finished unlocking.
                CheckoutCameraManager.Unlock(stayBlackOnEnd, () =>
                {
                    onEnd?.Invoke();
                    
                });
            }
        }

        void OnExitProcess()
        {
            IsSelling = false;
            Action onEnd = InvokeOnEndCheckoutEnd;
            InvokeOnEndCheckoutEnd = null;
            onEnd?.Invoke();
        }

        #endregion

        #region Skip Process

        public bool IsSkipping { get; private set; } = false;

        void Update()
        {
            if (CanStopSelling && !IsSkipping && Game.Input.Accept.GetButtonDown())
            {
                SkipSellingAnimation();
            }
        }

        /// <summary>
        /// Leaves the camera at once; the coroutine keeps running but no longer pauses between
        /// cakes, and it clears IsSkipping when it ends.
        /// </summary>
        public void SkipSellingAnimation(bool StayBlackOnEnd = false)
        {
            IsSkipping = true;
            ExitProcess(StayBlackOnEnd, OnExitProcess);
        }

        #endregion

        #region Main cake selling coroutine

        void DestroyCake(Cake cake)
        {
            cake.OwnerSpawnPoint?.UnregisterMovable(cake, false);
            Destroy(cake.gameObject);
        }

        IEnumerator CakeSellingCoroutine(Action onComplete = null)
        {
            float minInterval = Game.Configurations.Baking.Common.CheckoutAttributes.CheckoutCakeSoldIntervalMin;
            float maxInterval = Game.Configurations.Baking.Common.CheckoutAttributes.CheckoutCakeSoldIntervalMax;

            // Each distinct cake appears once even when its portions went to several guests, so
            // CakesSold counts cakes, not portions.
            allCakesToSell = ConvertGuestPortionsToCakeDictionary();

            TemporalSingleton<BakingStatisticCounter>.Me.Data.CakesSold += allCakesToSell.Count;

            int achPastryChef = 0;
            int achRainOfCookies = 0;
            foreach (var pair in allCakesToSell)
            {
                if (pair.Key != null)
                {
                    SocialReactionType reaction = SocialReactionType.Like;
                    // Each pass overwrites the reaction, so only the reaction from the last
                    // portion enumerated is used for this cake.
                    foreach(GuestPortion portion in pair.Value)
                    {
                        var hashtags = Mathf.FloorToInt(portion.GetAverangeHashtagMet());
                        reaction = Game.Configurations.Baking.SocialReactions.GetScoreReaction(pair.Key.Score, hashtags);
                    }
                    // Rounded portion count of the whole stack, used below to scale the reaction
                    // points.
                    float cakePortions = pair.Key.WholeStackCurrentRoundedPortionCount;

                    if (reaction == SocialReactionType.Heart || reaction == SocialReactionType.Wow)
                    {
                        Stats.UnlockAchievement("DLC_CC_COMPLEAT_ME");
                    }
                    // A properly baked cake whose reaction is neither Angry nor Sad counts toward
                    // one of two stat achievements, chosen by IsNormalCake.
                    if(reaction != SocialReactionType.Angry && reaction != SocialReactionType.Sad && pair.Key.BakeState.IsProperlyBaked)
                    {
                        if(pair.Key.IsNormalCake)
                        {
                            achPastryChef++;
                        }
                        else
                        {
                            achRainOfCookies++;
                        }
                    }
                    if(pair.Key.GetCakeComplexity() == "Masterpiece")
                    {
                        Stats.UnlockAchievement("DLC_CC_BEAUTIFUL");
                    }

                    ProcessMarker(pair.Key.transform, reaction);

                    Game.Services.GetService<BakingService>().PlayerStats?.SellCake(reaction, pair.Key.GetCost());

                    // The client comes from the cake's first portion; if there is no owner, ID -1
                    // is looked up, and no record is updated unless one carries that ID.
                    GuestPortion startPortion = pair.Value.FirstOrDefault();
                    BakingClient client = startPortion?.Owner;
                    BakingCheckoutSoldPastriesData bakingCheckoutSoldPastriesData = GetSoldPastryDataByClientId(client?.ID ?? -1);

                    if (bakingCheckoutSoldPastriesData != null)
                    {
                        var StarPoint = Game.Configurations.Baking.SocialReactions.GetReactionPoints(reaction);

                        bakingCheckoutSoldPastriesData.Income += Game.Services.GetService<BakingService>().PlayerStats.GetCakeValue(pair.Key.GetCost());
                        // Example: a reaction worth 2 points on a cake of 3 rounded portions adds
                        // 6 to the client's score.
                        bakingCheckoutSoldPastriesData.Score += (StarPoint * cakePortions);

                        // Decoration points are added only once per client record, on that
                        // client's first sold cake.
                        FetchDecorationScore(bakingCheckoutSoldPastriesData);
                    }

                    SpawnParticles(pair.Key);

                    // Adds the unrounded CurrentPortionCount, unlike the rounded count used for
                    // the score.
                    TemporalSingleton<BakingStatisticCounter>.Me.Data.PortionSold += pair.Key.CurrentPortionCount;

                    DestroyCake(pair.Key);

                    // During a skip the loop runs to the end without pausing.
                    if (!IsSkipping)
                    {
                        yield return new WaitForSeconds(UnityEngine.Random.Range(minInterval, maxInterval));
                    }
                }
            }

            // The stats are incremented once, by their totals, after every cake has been
            // processed.
            if(achPastryChef > 0)
            {
                Stats.IncrementStatForAchievements("CC_PASTRY_CHEF", achPastryChef);
            }
            if(achRainOfCookies > 0)
            {
                Stats.IncrementStatForAchievements("CC_RAIN_OF_COOKIES", achRainOfCookies);
            }

            yield return new WaitForSeconds(waitTimeAfterAnimation);

            onComplete?.Invoke();

            // Cleared only after onComplete has run.
            sellingCoroutine = null;
            IsSkipping = false;
        }

        /// <summary>
        /// Adds each decoration reaction's points times its count, e.g. 2 Hearts worth 5 each add
        /// 10; the flag stops later cakes of the same client from adding them again.
        /// </summary>
        void FetchDecorationScore(BakingCheckoutSoldPastriesData bcspd)
        {
            if (bcspd.IsSocialDecorationScoreCalculated)
                return;

            foreach (var entry in bcspd.SocialDecorationReactions)
            {
                bcspd.Score += Game.Configurations.Baking.SocialReactions.GetReactionPoints(entry.Key) * entry.Value;
            }

            bcspd.IsSocialDecorationScoreCalculated = true;
        }

        void ProcessMarker(Transform markerPosition, SocialReactionType socialReactonType)
        {
            // When the index reaches the pool size, exactly one visible marker is added, so after
            // the initial pool is used up the list grows by one per sold cake.
            if(markerIndex >= spawnedIconMarkers.Count)
            {
                SpawnSingleIconMarker(true);
            }

            spawnedIconMarkers[markerIndex].ShowOver(markerPosition, new Vector3(0f, 0.1f, 0f));
            spawnedIconMarkers[markerIndex].SetData(Game.Configurations.Baking.SocialReactions.GetReactionImage(socialReactonType));
            markerIndex++;
        }

        void SpawnParticles(Cake cake)
        {
            GameObject spawnedParticle = null;

            // Compares the whole stack's unrounded portion count with the threshold: below it the
            // small prefab is spawned, otherwise the medium one.
            if (cake.WholeStackCurrentPortionCount < Game.Configurations.Baking.Common.CheckoutAttributes.PortionCakeTypeThreshold)
            {
                spawnedParticle = smallSellParticle;
            }
            else
            {
                spawnedParticle = mediumSellParticle;
            }

            Instantiate(spawnedParticle, cake.transform.position, cake.transform.rotation);
        }
        #endregion

        #region Cake-portion dictionary

        /// <summary>
        /// Inverts portion-to-cakes into cake-to-portions in two passes; all keys are created first
        /// so the second pass can index dictionary[x] without a missing key. A cake cut into three
        /// portions maps to all three.
        /// </summary>
        Dictionary<Cake, HashSet<GuestPortion>> ConvertGuestPortionsToCakeDictionary()
        {
            Dictionary<Cake, HashSet<GuestPortion>> dictionary = new Dictionary<Cake, HashSet<GuestPortion>>();
            HashSet<Cake> allCakes = new HashSet<Cake>();

            foreach (var portion in usedGuestPortions)
            {
                portion.CakesInPortion.ForEach(x => allCakes.Add(x));
            }

            foreach (var cake in allCakes)
            {
                dictionary.Add(cake, new HashSet<GuestPortion>());
            }
            foreach (var guestPortion in usedGuestPortions)
            {
                guestPortion.CakesInPortion.ForEach(x => dictionary[x].Add(guestPortion));
            }

            return dictionary;
        }

        void AddSoldPastryData(BakingCheckoutSoldPastriesData soldPastryData)
        {
            // Only the first record for a client ID is kept; later ones with the same ID are
            // dropped.
            if (!SoldPastriesData.Any(value => value.ClientId == soldPastryData.ClientId))
            {
                SoldPastriesData.Add(soldPastryData);
            }
        }

        BakingCheckoutSoldPastriesData GetSoldPastryDataByClientId(int id)
        {
            // Returns null when no record has this ID.
            return SoldPastriesData.Find(value => value.ClientId == id);
        }

        #endregion

        #region Clients react to cakes scoring

        void ProcessClients(List<Cake> CheckoutCakes)
        {
            if (!Game.Services.TryGetService<BakingService>( out var service))
            {
                return;
            }
            List<BakingClient> bakingClients = new List<BakingClient>();
            List<BakingClient.ClientCakesCollections> cakesToSell = new List<BakingClient.ClientCakesCollections>();

            // Reset for each checout; AddUnitScore fills it during AddScore below.
            usedGuestPortions = new List<GuestPortion>();
            int startCakesCountOnCheckout = CheckoutCakes.Count;
            // The starting totals are the reference for the 10% ratios in ShouldSpawnNewClient.
            float startCakesPortionOnCheckout = BakingCheckoutAnalyzer.PortionCount(CheckoutCakes);
            // The stop chance starts at zero for each checkout and only grows inside
            // ShouldSpawnNewClient.
            chanceToStopCreatingClients = 0;

            // Each spawned client removes its selected cakes from CheckoutCakes, which is the
            // stand's own list, so the loop shrinks the stock that this condition checks.
            while (ShouldSpawnNewClient(CheckoutCakes, startCakesCountOnCheckout, startCakesPortionOnCheckout))
            {
                BakingClient addedClient = ProcessAndSpawnClient(ref bakingClients, ref cakesToSell, Game.Configurations.Baking.HashtagsConfiguration.GetAllInGameHashtags(), service.DayHashtags.TodayHashtags, CheckoutCakes);
                if (addedClient != null)
                {
                    bakingClients.Add(addedClient);
                }
            }

            foreach (BakingClient client in bakingClients)
            {
                var totalStars = Game.Services.GetService<BakingService>().PlayerStats.LikePoints;
                
                // Snapshot of every reaction type's count from this source before AddScore;
                // subtracting it afterwards leaves only this client's reactions. Example: Like
                // goes from 7 to 10, so this client is credited with 3 Likes. A source missing
                // from a type reads as 0.
                Dictionary<SocialReactionType, int> QualityReactionsOld = new  Dictionary<SocialReactionType, int>();

                Dictionary<SocialReactionType, int> DecorationReactionsOld = new Dictionary<SocialReactionType, int>();
                foreach (KeyValuePair<SocialReactionType, Dictionary<SocialReactionSource, int>> keyValue in service.PlayerStats.GatheredSocialReactions)
                {
                    keyValue.Value.TryGetValue(SocialReactionSource.SalesQuality , out int oldQuality);
                    QualityReactionsOld.Add(keyValue.Key,oldQuality);
                }
                foreach (KeyValuePair<SocialReactionType, Dictionary<SocialReactionSource, int>> keyValue in service.PlayerStats.GatheredSocialReactions)
                {
                    keyValue.Value.TryGetValue(SocialReactionSource.SalesDecoration,out int oldDecoration);
                    DecorationReactionsOld.Add(keyValue.Key, oldDecoration);
                }

                // Gains quality and decoration reactions in PlayerStats for every portion of this
                // client.
                AddScore(client);

                Dictionary<SocialReactionType, int> QualityReactionsNew = new Dictionary<SocialReactionType, int>();
                Dictionary<SocialReactionType, int> DecorationReactionsNew = new Dictionary<SocialReactionType, int>();
                foreach (KeyValuePair<SocialReactionType, Dictionary<SocialReactionSource, int>> keyValue in service.PlayerStats.GatheredSocialReactions)
                {
                    keyValue.Value.TryGetValue(SocialReactionSource.SalesQuality, out int newQuality);
                    QualityReactionsNew.Add(keyValue.Key, newQuality);
                    keyValue.Value.TryGetValue(SocialReactionSource.SalesDecoration, out int newDecoration);
                    DecorationReactionsNew.Add(keyValue.Key, newDecoration);
                }

                Dictionary<SocialReactionType, int> FinalQUalityDictionary = new Dictionary<SocialReactionType, int>();
                foreach (KeyValuePair<SocialReactionType, int> keyvalueNew in QualityReactionsNew)
                {
                    QualityReactionsOld.TryGetValue(keyvalueNew.Key, out int oldValue);
                    // A type missing from the old snapshot reads as 0, so its whole new count is
                    // credited.
                    FinalQUalityDictionary.Add(keyvalueNew.Key, keyvalueNew.Value - oldValue);
                }

                Dictionary<SocialReactionType, int> FinalDecorationDictionary = new Dictionary<SocialReactionType, int>();
                foreach (KeyValuePair<SocialReactionType, int> keyvalueNew in DecorationReactionsNew)
                {
                    DecorationReactionsOld.TryGetValue(keyvalueNew.Key, out int oldValue);
                    FinalDecorationDictionary.Add(keyvalueNew.Key, keyvalueNew.Value - oldValue);
                }

                // Clients who selected no cakes get no record; Score starts at 0 and is filled in
                // during the coroutine.
                if (client.SelectedCakesCollection.cakes.Count > 0)
                {
                    AddSoldPastryData(new BakingCheckoutSoldPastriesData
                    {
                        ClientId = client.ID,
                        Hashtags = client.hashtagsDemand,
                        CakeType = client.GetRequirementType(),
                        Portions = Convert.ToInt32(client.SelectedCakesCollection.cakes.Sum(x => x.WholeStackCurrentRoundedPortionCount)),
                        PastriesWasBought = client.ShouldBought,
                        SocialQualityReactions = FinalQUalityDictionary,
                        SocialDecorationReactions = FinalDecorationDictionary,
                        Score = 0
                    });
                }
            }
        }

        float chanceToStopCreatingClients = 0;
        /// <summary>
        /// Returns false at once when the stand holds one portion or less. Otherwise each call adds
        /// 0.04 to a persistent stop chance for each of two ratios below 10%: remaining portions
        /// over starting portions, and remaining cakes over starting cakes. Example: starting with
        /// 40 portions and 20 cakes and now holding 3 portions and 1 cake, both ratios are below
        /// 0.1, so the chance rises by 0.08 per call and after three calls a client is refused with
        /// probability 0.24.
        /// </summary>
        bool ShouldSpawnNewClient(List<Cake> checkoutCakes, int startCakesCountOnCheckout, float startCakesPortionOnCheckout)
        {
            float portionToSelling = BakingCheckoutAnalyzer.PortionCount(checkoutCakes);
            if (portionToSelling <= 1)
                return false;


            if (portionToSelling / startCakesPortionOnCheckout < 0.1f)
            {
                chanceToStopCreatingClients += 0.04f;
            }
            if((float)checkoutCakes.Count / (float)startCakesCountOnCheckout < 0.1f)
            {
                chanceToStopCreatingClients += 0.04f;
            }

            if (UnityEngine.Random.value < chanceToStopCreatingClients)
                return false;

            return true;
        }

        /// <summary>
        /// The client's ID is the number of clients spawned so far, so IDs run 0, 1, 2 in order;
        /// the caller adds the client to the list.
        /// </summary>
        BakingClient ProcessAndSpawnClient(ref List<BakingClient> collection, ref List<BakingClient.ClientCakesCollections> cakesToSell, IReadOnlyList<string> availableHashtags, IReadOnlyList<string> dailyHashtags, List<Cake> CheckoutCakes)
        {
            BakingClient addedClient = SpawnClient(availableHashtags, dailyHashtags, collection.Count, CheckoutCakes);
            cakesToSell.Add(addedClient.SelectedCakesCollection);
            // Removing the selected cakes stops later clients from picking them.
            addedClient.SelectedCakesCollection.cakes.ForEach(x => CheckoutCakes.Remove(x));
            return addedClient;
        }

        /// <summary>
        /// Generate new client including with the random hashtag requirements and random disliked cake shapes
        /// </summary>
        /// <param name="availableHashtags"></param>
        /// <param name="dailyHashtags"></param>
        /// <returns></returns>
        BakingClient SpawnClient(IReadOnlyList<string> availableHashtags, IReadOnlyList<string> dailyHashtags, int id, List<Cake> checkoutCakes)
        {
            // Re-rolls the shared hashtag set, so each client is given a freshly drawn demand
            // list.
            GenerateNewDailyHashtagCollection(availableHashtags, dailyHashtags);
            BakingClient client = new BakingClient(id, dailyHashtagsCollection);
            client.GenerateRequirements(checkoutCakes);
            client.GenerateGuests(availableHashtags.ToList(), checkoutCakes);
            client.AttachCakes(checkoutCakes);
            client.GenerateSelectedCakesList();
            return client;
        }

        /// <summary>
        /// Generate new daily hashtag requirement
        /// </summary>
        public void GenerateNewDailyHashtagCollection(IReadOnlyList<string> availableHashtags, IReadOnlyList<string> dailyHashtags)
        {
            Dictionary<string, float> valuedHashtags = RandomizeHashtagsValues(availableHashtags, dailyHashtags);
            // Keeps the keys of the BakingClientMaxHashtags highest values as a new list.
            dailyHashtagsCollection = valuedHashtags.OrderByDescending(hash => hash.Value)
                .Take(Game.Configurations.Baking.Common.CheckoutAttributes.BakingClientMaxHashtags)
                .Select(hash => hash.Key)
                .ToList();
        }

        Dictionary<string, float> RandomizeHashtagsValues(IReadOnlyList<string> hashtags, IReadOnlyList<string> dailyHashtags)
        {
            Dictionary<string, float> valuedHashtags = new Dictionary<string, float>();
            // Bonus for daily hashtags: base value B divided by hashtag count N times priority
            // rate R, while each hashtag also gets a random share in [0, B] / N. Example: B = 10,
            // N = 5, R = 0.5 gives a bonus of 4 and a random share of 0 to 2, so every daily
            // hashtag outranks every other one; a larger R shrinks the bonus until random shares
            // can reorder them.
            float hashtagValueDividedByNumberOfHashtags = Game.Configurations.Baking.Common.CheckoutAttributes.CheckoutHashtagBaseValue / (hashtags.Count * Game.Configurations.Baking.Common.CheckoutAttributes.CheckoutHashtagsPriorityRate);

            for (int i = 0; i < hashtags.Count; i++)
            {
                float randomValue = UnityEngine.Random.Range(0f, Game.Configurations.Baking.Common.CheckoutAttributes.CheckoutHashtagBaseValue) / hashtags.Count;
                if (dailyHashtags.Contains(hashtags[i]))
                {
                    randomValue += hashtagValueDividedByNumberOfHashtags;
                }

                // A hashtag listed twice gets both of its values summed.
                if (!valuedHashtags.ContainsKey(hashtags[i]))
                {
                    valuedHashtags.Add(hashtags[i], 0);
                }
                valuedHashtags[hashtags[i]] += randomValue;
            }
            return valuedHashtags;
        }

        #endregion

        #region Score

        /// <summary>
        /// Cuts the client's cakes into portions and lets each guest, in order, take the best
        /// remaining one. The leftover portions are scored too, so every portion is scored whether
        /// or not a guest took it. If there are more guests than portions, the guest loop stops
        /// when none are left.
        /// </summary>
        void AddScore(BakingClient bakingClient)
        {
            GuestPoritonCollection guestPoritonCollection = new GuestPoritonCollection(bakingClient.SelectedCakesCollection.cakes, bakingClient);
            // A client with no cakes leaves Collection null, and nothing is scored.
            if(guestPoritonCollection == null || guestPoritonCollection.Collection == null || guestPoritonCollection.Collection.Count == 0)
            {
                return;
            }
            foreach (Guest guest in bakingClient.Guests)
            {
                if(guestPoritonCollection.Collection.Count == 0)
                {
                    break;
                }
                GuestPortion selectedGuestPortion = SelectBestPortionForGuest(guest, ref guestPoritonCollection);
                guestPoritonCollection.Collection.Remove(selectedGuestPortion);
                AddUnitScore(selectedGuestPortion);
            }
            foreach (GuestPortion guestPortion in guestPoritonCollection.Collection)
            {
                AddUnitScore(guestPortion);
            }
        }



        /// <summary>
        /// Records the portion for the sale coroutine and gains reactions from the portion's first
        /// cake only. It adds one quality reaction from that cake's score and the floored average
        /// hashtag match. When the cake has interaction points, it also adds one decoration
        /// reaction for each non-Sad reaction of its complexity tag.
        /// </summary>
        void AddUnitScore(GuestPortion selectedGuestPortion)
        { 
            if (!Game.Services.TryGetService<BakingService>(out var service))
            {
                return;
            }

            usedGuestPortions.Add(selectedGuestPortion);          

            var hashtags = Mathf.FloorToInt(selectedGuestPortion.GetAverangeHashtagMet());
            SocialReactionType reaction = Game.Configurations.Baking.SocialReactions.GetScoreReaction(selectedGuestPortion.CakesInPortion[0].Score, hashtags);
            CakeComplexityReaction cakeComplexityReaction = Game.Configurations.Baking.SocialReactions.GetReactionsByComplexityTag(selectedGuestPortion.CakesInPortion[0].GetCakeComplexity());

            service.PlayerStats.GainReaction(reaction ,SocialReactionSource.SalesQuality, 1);

            if(selectedGuestPortion.CakesInPortion[0].GetInteractionPoints() != 0)
            {
                foreach (SocialReactionType socialReactionType in cakeComplexityReaction.Reactions)
                {
                    if (socialReactionType != SocialReactionType.Sad)
                    {
                        service.PlayerStats.GainReaction(socialReactionType, SocialReactionSource.SalesDecoration, 1);
                    }
                }
            }
                
           
        }

        /// <summary>
        /// Scans from the first portion and switches only on a strictly higher average, so ties
        /// keep the earlier portion; it stops once the best reaches 3. Averages are taken against
        /// the owning client's hashtags, not this guest's, so all guests of one client rank
        /// portions alike. Example: averages 1, 3 and 4 pick the portion with 3.
        /// </summary>
        GuestPortion SelectBestPortionForGuest(Guest guest, ref GuestPoritonCollection guestPoritonCollection)
        {
            GuestPortion bestPortion = guestPoritonCollection.Collection[0];
            foreach(GuestPortion guestPortion in guestPoritonCollection.Collection)
            {
                // We alerady found a portion that the client likes
                if ((bestPortion.GetAverangeHashtagMet() >= hashtagCountNeededToSatisfiedGuest))
                {                    
                    break;
                }
                else if(guestPortion.GetAverangeHashtagMet() > bestPortion.GetAverangeHashtagMet())
                {
                    bestPortion = guestPortion;
                }                    
                
            }            
            return bestPortion;
        }

        /// <summary>
        /// Cakes that together form one guest's share, plus the client whose hashtags they are
        /// checked against.
        /// </summary>
        class GuestPortion
        {
            public List<Cake> CakesInPortion { get => cakesInPortion; }
            List<Cake> cakesInPortion = new List<Cake>();

            BakingClient owner;
            public BakingClient Owner { get => owner; }

            public GuestPortion(List<Cake> cakes, BakingClient ownerClient)
            {
                // Keeps the given list itself; GuestPoritonCollection hands over a new list for
                // every portion, so portions never share one.
                cakesInPortion = cakes;
                owner = ownerClient;
            }

            /// <summary>
            /// Check all cakes in portion and return average met hashtags
            /// </summary>
            /// <returns></returns>
            public float GetAverangeHashtagMet()
            {   
                // Sums the client's matches against each cake's top hashtags, then divides two
                // ints, so the average is truncated before it becomes a float: 5 matches over 2
                // cakes give 2, not 2.5.
                int hashtagsMet = 0;
                for(int i = 0; i < CakesInPortion.Count; i++)
                {
                    List<string> keyValuePairs = CakesInPortion[i].GetTopHashtags().Keys.ToList();
                    hashtagsMet += owner.CheckHashtagsMet(keyValuePairs);
                }
                return hashtagsMet / CakesInPortion.Count;
            }
        }

        /// <summary>
        /// Cuts cakes into portions of at least one unit. Cakes, sorted by ascending
        /// CurrentPortionCount, are used one unit at a time or by their fractional rest, and each
        /// cake touched joins the current group until the group reaches 1. Example: rounded counts
        /// 0.5, 0.5 and 2 give [A, B], [C] and [C]; a final group still below 1 is not added.
        /// </summary>
        class GuestPoritonCollection
        {
            Cake cake;
            float portionLeft;
            List<GuestPortion> collection;
            public List <GuestPortion> Collection { get => collection;}

            int currentCakeID = -1;


            /// <summary>
            /// Create portions based on cakes
            /// </summary>
            /// <param name="basedOn"></param>
            /// 

            public GuestPoritonCollection(List<Cake> basedOn, BakingClient bakingClient)
            {
                // An empty list leaves collection null, which AddScore checks.
                if (basedOn.Count == 0)
                    return;
                basedOn = basedOn.OrderBy(x => x.CurrentPortionCount).ToList();
                collection = new List<GuestPortion>();
                ResetCake();
                List<Cake> cakesInPortion = new List<Cake>();
                float portionSelected = 0;

                int guestsLeft = bakingClient.Guests.Count;
                while (true)
                {
                    TrySetNextCake(basedOn);                    
                    if (currentCakeID >= basedOn.Count)
                        break;

                    CalculationCakePortion(ref portionSelected);
                    cakesInPortion.Add(cake);
                    if (portionSelected >= 1)
                    {
                        collection.Add(new GuestPortion(cakesInPortion, bakingClient));
                        cakesInPortion = new List<Cake>();
                        guestsLeft--;
                        portionSelected = 0;
                    }

                }
            }

            void TrySetNextCake(List<Cake> basedOn)
            {
                // The current cake stays selected while any part of it is left.
                if (cake != null && portionLeft > 0)
                {
                    return;
                }
                currentCakeID++;
                if (currentCakeID >= basedOn.Count)
                {
                    return;
                }
                cake = basedOn[currentCakeID];
                portionLeft = cake.WholeStackCurrentRoundedPortionCount;
            }
            void CalculationCakePortion(ref float portionSelected)
            {
                // A rest below one unit is taken whole and a full unit is added on top of any
                // partial sum, so a group can close above 1, e.g. 0.5 followed by a unit of a
                // larger cake gives 1.5.
                if (portionLeft < 1)
                {
                    portionSelected += portionLeft;
                    portionLeft = 0;
                }
                else
                {
                    portionSelected += 1;
                    portionLeft -= 1;
                }
            }
            void ResetCake()
            {
                cake = null;
                currentCakeID = -1;
                portionLeft = 0;
            }
        }
        #endregion
    }
}
