// Stand-ins for the ad and play-games plugin types that src/ names. Ad and sign-in services are
// not rebuilt: these hold no members, since nothing calls any.
namespace GoogleMobileAds.Api
{
    public class AdSize { }
    public class AdRequest { }
}

namespace GooglePlayGames.BasicApi
{
    public interface OnStateLoadedListener { }
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
    public class Invitation { }
    public class TurnBasedMatch { }
}
