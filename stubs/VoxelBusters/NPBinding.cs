// Stand-in for VoxelBusters Native Plugins (VoxelBusters.NativePlugins): the binding, the settings and the plain data types.
using VoxelBusters.NativePlugins.Internal;
using VoxelBusters.NativePlugins.UI;

namespace VoxelBusters.NativePlugins
{
    public static class NPBinding
    {
        public static GameServices GameServices { get; } = new GameServices();
        public static Billing Billing { get; } = new Billing();
        public static NativeUI UI { get; } = new NativeUI();
        public static Sharing Sharing { get; } = new Sharing();
        public static Utility Utility { get; } = new Utility();
    }

    // The plug-in's settings, which the host sets from the project's settings.
    public static class NPSettings
    {
        public static BillingSettings Billing { get; } = new BillingSettings();
        public static GameServicesSettings GameServicesSettings { get; } = new GameServicesSettings();
    }

    public enum eBillingTransactionState { PURCHASED, FAILED }

    public enum eBillingTransactionVerificationState { NOT_CHECKED, SUCCESS }

    /// <summary>
    /// The plug-in's leaderboard time scopes also cover today and the week; this stub has only
    /// ALL_TIME.
    /// </summary>
    public enum eLeaderboardTimeScope { ALL_TIME }

    public enum eShareResult { CLOSED }

    public class BillingProduct
    {
        public string Name { get; set; }
        public string ProductIdentifier { get; set; }
    }

    public class BillingTransaction
    {
        public string ProductIdentifier { get; internal set; }
        public eBillingTransactionState TransactionState { get; internal set; }
        public eBillingTransactionVerificationState VerificationState { get; internal set; }
    }

    public class AchievementMetadata
    {
        public string GlobalID { get; set; }
        public int NoOfSteps { get; set; }
    }

    public class SocialShareSheet
    {
        public string Text { get; set; }
        public string URL { get; set; }
    }

    public class User
    {
        public string Alias { get; internal set; }
    }

    public class Score
    {
        public int Rank { get; internal set; }
        public long Value { get; internal set; }
        public User User { get; internal set; }

        public override string ToString() => "#" + Rank + " " + User.Alias + " " + Value;
    }
}

namespace VoxelBusters.NativePlugins.Internal
{
    public class BillingSettings
    {
        public BillingProduct[] Products { get; set; }
    }

    public class GameServicesSettings
    {
        public AchievementMetadata[] AchievementMetadataCollection { get; set; }
    }
}
