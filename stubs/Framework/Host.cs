// Stands in for host services the UI layer reaches directly: the document manager
// (Brimeto.SCS900.Data.DataManagement) and the feature controller (Brimeto.SCS900.FeatureSet).
// Plain stand-ins for the host program: they hold what the host sets and record what they are asked.
using Brimeto.SCS900.Framework.Application;

namespace Brimeto.SCS900.Data.DataManagement
{
    /// <summary>The host's document manager (one per application).</summary>
    public class GCDocumentManager
    {
        private static GCDocumentManager s_instance = new GCDocumentManager();

        public static GCDocumentManager Instance
        {
            get { return s_instance; }
            set { s_instance = value ?? new GCDocumentManager(); }
        }

        /// <summary>The running application.</summary>
        public IApplication Application { get; set; }

        /// <summary>True in a build for the BNA market (other splash screen).</summary>
        public bool IsBNABuild { get; set; }
    }
}

namespace Brimeto.SCS900.FeatureSet
{
    /// <summary>Starts the application's features.</summary>
    public interface IFeatureController
    {
        /// <summary>Starts the feature shown first, once the main form is up.</summary>
        void ActivateInitialFeature();
    }

    /// <summary>Records that the initial feature was asked for.</summary>
    public class StandInFeatureController : IFeatureController
    {
        public int ActivateInitialFeatureCount { get; private set; }

        public void ActivateInitialFeature()
        {
            ActivateInitialFeatureCount++;
        }
    }
}
