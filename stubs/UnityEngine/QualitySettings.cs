// Stand-in for UnityEngine.QualitySettings: the named quality levels and the current one.
namespace UnityEngine
{
    public static class QualitySettings
    {
        private static int sLevel = 2;

        /// <summary>
        /// Fixed names here; Unity reads them from the project's quality settings.
        /// </summary>
        public static string[] names { get; } = { "Low", "Medium", "High" };

        public static int GetQualityLevel()
        {
            return sLevel;
        }

        public static void SetQualityLevel(int index)
        {
            SetQualityLevel(index, true);
        }

        public static void SetQualityLevel(int index, bool applyExpensiveChanges)
        {
            sLevel = Mathf.Clamp(index, 0, names.Length - 1);
        }
    }
}
