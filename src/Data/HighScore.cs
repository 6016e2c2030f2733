/*
 * Holds one high-score string in a static field and stores it as a text file in the application's
 * isolated storage. WriteOutHighScore replaces the file's contents with the field's current value.
 * ReadHighScore loads the file's first line back into the same field and returns it. If the file
 * is missing it is created empty, and a default string is used when it holds no line.
 */
using System.IO;
using System.IO.IsolatedStorage;

namespace Kimchity.Data
{
    public class HighScore
    {
        public static readonly string _fileName = "kimchity_highscore.txt";

        /// <summary>
        /// Kept and written as text, not as a number, so separators such as those in the default
        /// value are kept as they are.
        /// </summary>
        public static string _highestScore;

        public static void WriteOutHighScore()
        {
            using (IsolatedStorageFile storage = IsolatedStorageFile.GetUserStoreForApplication())
            {
                // FileMode.Create truncates an existing file, so only the latest value is kept.
                using (IsolatedStorageFileStream stream = new IsolatedStorageFileStream(_fileName, FileMode.Create, storage))
                {
                    using (StreamWriter writer = new StreamWriter(stream))
                    {
                        writer.WriteLine(_highestScore);
                    }
                }
            }
        }

        public static string ReadHighScore()
        {
            using (IsolatedStorageFile storage = IsolatedStorageFile.GetUserStoreForApplication())
            {
                // OpenOrCreate turns a missing file into an empty one rather than an error, so a
                // first read reaches the null check below.
                using (IsolatedStorageFileStream stream = new IsolatedStorageFileStream(_fileName, FileMode.OpenOrCreate, storage))
                {
                    using (StreamReader reader = new StreamReader(stream))
                    {
                        _highestScore = reader.ReadLine();
                        // ReadLine returns null when the file has no line, as with a newly created
                        // file.
                        if (_highestScore == null)
                            _highestScore = "100,000,000";
                        return _highestScore;
                    }
                }
            }
        }
    }
}
