namespace ZenbeNix.Properties
{
    /// <summary>
    /// Classe di risorse fortemente tipizzata per le immagini delle maschere.
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new global::System.Resources.ResourceManager("ZenbeNix.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        private static global::System.Drawing.Bitmap GetBitmap(string name)
        {
            return (global::System.Drawing.Bitmap)ResourceManager.GetObject(name);
        }

        internal static global::System.Drawing.Bitmap impostazioni { get { return GetBitmap("impostazioni"); } }
        internal static global::System.Drawing.Bitmap log { get { return GetBitmap("log"); } }
        internal static global::System.Drawing.Bitmap logo_orizzontale { get { return GetBitmap("logo_orizzontale"); } }
        internal static global::System.Drawing.Bitmap manuale { get { return GetBitmap("manuale"); } }
        internal static global::System.Drawing.Bitmap start { get { return GetBitmap("start"); } }
        internal static global::System.Drawing.Bitmap stop { get { return GetBitmap("stop"); } }
        internal static global::System.Drawing.Bitmap ticket { get { return GetBitmap("ticket"); } }
        internal static global::System.Drawing.Bitmap upgrade { get { return GetBitmap("upgrade"); } }
    }
}
