namespace Game.Asset
{
    /// <summary>
    /// Turns the flat file names of resources ('$' between the folders, e.g. "sound$ui$1.mp3") into
    /// the paths the asset pool keys its assets by ("sound/ui/1.mp3").
    /// </summary>
    public class PathManager
    {
        private static PathManager instance;

        public static PathManager GetInstance()
        {
            if (instance == null)
            {
                instance = new PathManager();
            }
            return instance;
        }

        public string FileNameToPath(string fileName)
        {
            return fileName.Replace('$', '/');
        }
    }
}
