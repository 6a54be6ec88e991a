/*
 * Caps Mountain Shrine effects with two config values read once in Awake, and installs each group
 * of hooks only when its value is zero or more. The drop hook lowers bonusRewardCount just for the
 * original DropRewards call, then puts the old value back. The activation hooks share one static
 * counter on the server: it is reset when a stage starts and raised per shrine stack, and once it
 * reaches the limit each shrine is forced unusable on every FixedUpdate.
 */
using BepInEx;
using BepInEx.Configuration;
using UnityEngine;
using UnityEngine.Networking;

namespace ClampMountainShrine
{
    [BepInPlugin(PluginGUID, PluginName, PluginVersion)]
    public class ClampMountainShrine : BaseUnityPlugin
    {
        public const string PluginGUID = "com.Torrovio.ClampMountainShrine";
        public const string PluginName = "Clamp Mountain Shrine";
        public const string PluginVersion = "1.1.0";

        /// <summary>
        /// Overwritten by config in Awake; -1 leaves the hook uninstalled.
        /// </summary>
        public static int maxBonusRewards = 5;
        public static int maxShrines = -1;
        /// <summary>
        /// Shared by all shrines; changed only where NetworkServer.active.
        /// </summary>
        private static int activations = 0;

        public void Awake()
        {
            maxBonusRewards = Config.Bind(new ConfigDefinition("Settings", "Max Extra Drops"), 5, new ConfigDescription("Maximum amount of extra Mountain Shrine drops per player. Set to -1 for no limit.")).Value;
            maxShrines = Config.Bind(new ConfigDefinition("Settings", "Max Activations"), -1, new ConfigDescription("Maximum amount of Mountain Shrines that can be activated in 1 map. All others get disabled. Set to -1 for no limit.")).Value;

            if (maxBonusRewards >= 0)
            {
                On.RoR2.BossGroup.DropRewards += (orig, self) =>
                {
                    // Example: count 8, max 5 drops 5 rewards, then the count is restored to 8.
                    int oldCount = self.bonusRewardCount;
                    if (self.bonusRewardCount > maxBonusRewards)
                    {
                        self.bonusRewardCount = maxBonusRewards;
                    }

                    orig(self);

                    self.bonusRewardCount = oldCount;
                };
            }

            if (maxShrines >= 0)
            {
                On.RoR2.Stage.Start += (orig, self) =>
                {
                    if (NetworkServer.active)
                    {
                        activations = 0;
                    }
                    orig(self);
                };

                On.RoR2.ShrineBossBehavior.AddShrineStack += (orig, self, interactor) =>
                {
                    orig(self, interactor);
                    if (NetworkServer.active)
                    {
                        // Counted after orig runs, so every stack added on the server counts.
                        activations++;
                    }
                };

                On.RoR2.ShrineBossBehavior.FixedUpdate += (orig, self) =>
                {
                    orig(self);
                    // Example: with max 2, the second activation disables all shrines still in the
                    // stage; max 0 disables them from the start.
                    if (NetworkServer.active && activations >= maxShrines)
                    {
                        // Runs after orig each tick, so these values override whatever orig set.
                        self.waitingForRefresh = true;
                        self.refreshTimer = 2f;
                        self.symbolTransform.gameObject.SetActive(false);
                        self.purchaseCount = self.maxPurchaseCount;
                        self.purchaseInteraction.SetAvailable(false);
                    }
                };
            }
        }
    }
}
