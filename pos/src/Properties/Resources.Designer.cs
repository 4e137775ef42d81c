/*
 * Strongly typed access to Properties/Resources.resx: the button images nb1 (normal) and nb2
 * (pointer over), and jz1 / jz2 for the same states of the checkout button. TCForm reads nb1 and
 * nb2 through ResourceManager by name.
 */
namespace pos.Properties
{
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal Resources()
        {
        }

        /// <summary>
        /// Made on first use from the manifest resource pos.Properties.Resources.resources.
        /// </summary>
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("pos.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Drawing.Bitmap nb1
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("nb1"); }
        }

        internal static global::System.Drawing.Bitmap nb2
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("nb2"); }
        }

        internal static global::System.Drawing.Bitmap jz1
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("jz1"); }
        }

        internal static global::System.Drawing.Bitmap jz2
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("jz2"); }
        }
    }
}
