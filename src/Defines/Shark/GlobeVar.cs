namespace Shark
{
    /// <summary>
    /// Values the whole client shares. The colour lists are NGUI colour codes (rrggbb), which
    /// ColorManager.InitColor reads through the string dictionary and wraps as [rrggbb] tags.
    /// </summary>
    public static class GlobeVar
    {
        public enum AutoLeaveCopySceneReson
        {
            PvpArenaEnd = 0,
        }

        /// <summary>
        /// UIAnimationUtil.AddPopUIAnimation types: 0 fades in while moving up from below.
        /// </summary>
        public enum PopAnimationType
        {
            BTT = 0,
        }

        /// <summary>
        /// By item quality: white, green, blue, purple, orange, gold, red, dark gold.
        /// </summary>
        public static readonly string[] ItemQualityColor = { "ffffff", "3cd23c", "3c9bff", "c850ff", "ff8c1e", "ffd700", "ff3c3c", "c8a000" };
        public static readonly string[] ChatItemQualityColor = { "ffffff", "3cd23c", "3c9bff", "c850ff", "ff8c1e", "ffd700", "ff3c3c", "c8a000" };

        /// <summary>
        /// 0 enough, 1 not enough.
        /// </summary>
        public static readonly string[] UINeedGoldColor = { "ffffff", "ff3c3c" };
        public static readonly string[] UIItemNumColor = { "ffffff", "ff3c3c" };
        public static readonly string[] ChatURLColor = { "3cd23c", "3c9bff" };
        public static readonly string[] UITextColor = { "ffffff", "ff3c3c", "3cd23c", "ffd700", "c8c8c8", "3c9bff", "ff8c1e", "c850ff" };
        public static readonly string[] ChannalColor = { "ffd700", "ffffff", "3cd23c", "3c9bff", "ff8c1e", "c850ff", "ff3c3c", "ffa0c8" };

        /// <summary>
        /// 0 ordinary channels, 1 the friend channel.
        /// </summary>
        public static readonly string[] ChatNameColor = { "3c9bff", "ffa0c8" };
        public static readonly string[] GuildBattleCampColor = { "3c9bff", "ff3c3c" };

        /// <summary>
        /// Characters a player's name may not hold: those of the client's own text markup (colour
        /// tags, dictionary ids, links) and of paths and quotes.
        /// </summary>
        public static readonly string[] SpecialSymbol = { "[", "]", "{", "}", "#", "\\", "/", "\"", "'", "<", ">", "|", "%", "&", " " };

        /// <summary>
        /// NGUI markup in a name: a colour tag [rrggbb], its end [-], or a [b]/[i]/[u]/[s]/[url=] tag.
        /// </summary>
        public const string DangerousPattern = @"\[[0-9a-fA-F]{6}\]|\[-\]|\[/?[bius]\]|\[url=";

        /// <summary>
        /// True only while the game is being set up for the first time; nothing in this client sets
        /// it, so it stays false.
        /// </summary>
        public static bool s_FirstInitGame = false;
    }
}
