/*
 * Extracts zip archives into a target folder using the Android Java zip stream API. Both unzip
 * overloads walk the entries in order. Directory entries become folders through _dirChecker. File
 * entries are copied in 4 KB chunks to _location plus the entry name. Each name first passes
 * through _entryName, which throws when the path resolves outside the target folder. Any exception
 * is caught and reported as success false in UnzipDirResult, and the parameterless overload also
 * collects folder names of the form four digits, underscore, four digits.
 */
using Java.Util.Zip;
using Teldanor.MobileNav.Purchases;
using System;
using System.IO;
using System.Threading.Tasks;

namespace Teldanor.MobileNav.PurchaseRegionApp
{
    class Decompress
    {
        //Constructor
        string _zipFile;
        string _location;
        /// <summary>
        /// Stores both paths and creates the target folder up front, since _dirChecker("") resolves
        /// to _location itself.
        /// </summary>
        public Decompress(string zipFile, string location)
        {
            _zipFile = zipFile;
            _location = location;
             
            _dirChecker("");
        }

        /// <summary>
        /// Extracts from a stream the caller supplies; unlike the parameterless overload it adds
        /// nothing to result.directories.
        /// </summary>
        public async Task<UnzipDirResult> unzip(Stream strm)
        {
            UnzipDirResult result = new UnzipDirResult();
            
            try
                {
                    ZipInputStream zin = new ZipInputStream(strm);
                    ZipEntry ze = null;
                    
                    while ((ze = zin.NextEntry) != null)
                    {
                        if (ze.IsDirectory)
                        {
                            _dirChecker(_entryName(ze.Name));
                        }
                        else
                        {
                            // The output path is plain string concatenation, so _location must end
                            // with a separator for the file to land inside that folder.
                            Java.IO.FileOutputStream fout = new Java.IO.FileOutputStream(_location + _entryName(ze.Name));

                            byte[] buffer = new byte[4096];
                            // Read returns -1 at the end of the current entry, not the whole
                            // archive, so this loop copies exactly one file.
                            int length = zin.Read(buffer);
                            while (length != -1)
                            {
                                fout.Write(buffer, 0, length);
                                length = zin.Read(buffer);
                            }
                            // The entry is closed before NextEntry is read again at the top of the
                            // loop.
                            zin.CloseEntry();
                            fout.Close();
                        }
                        ze.Dispose();
                    }

                    zin.Close();
                    zin.Dispose();
                    result.success = true;
                return result;
                }
                catch (Exception ex)
                {
                // Any failure, including the IOException from _entryName, ends extraction and is
                // reported only through success false; files already written stay on disk.
                result.success = false;
                return result;
            }
            
        }

        public async Task<UnzipDirResult> unzip()
        {
            UnzipDirResult result = new UnzipDirResult();
            try
            {
                ZipInputStream zin = new ZipInputStream(File.OpenRead(_zipFile));
                ZipEntry ze = null;
                while ((ze = zin.NextEntry) != null)
                {
                    if (ze.IsDirectory)
                    {
                        _dirChecker(_entryName(ze.Name));
                        // Matches the first run of four digits, an underscore and four digits in
                        // the folder path; for entries "maps/1234_5678/" and "maps/1234_5678/sub/"
                        // the value "1234_5678" is added once.
                        System.Text.RegularExpressions.Regex r = new System.Text.RegularExpressions.Regex(@"[0-9]{4}[_][0-9]{4}");
                        System.Text.RegularExpressions.Match m = r.Match(ze.Name);
                        if (m.Success)
                        {
                            if (!result.directories.Contains(m.Value))
                            {
                                result.directories.Add(m.Value);
                            }
                        }
                        

                    }
                    else
                    {
                        Java.IO.FileOutputStream fout = new Java.IO.FileOutputStream(_location + _entryName(ze.Name));

                        byte[] buffer = new byte[4096];
                        int length = zin.Read(buffer);
                        while (length != -1)
                        {
                            fout.Write(buffer, 0, length);
                            length = zin.Read(buffer);
                        }
                        zin.CloseEntry();
                        fout.Close();
                    }

                }

                zin.Close();
                result.success = true;
                return result;
            }
            catch (Exception ex)
            {
                result.success = false;
                return result;
            }

        }

        /// <summary>
        /// Returns name unchanged and only validates it: _location plus name is resolved to a full
        /// path, and IOException is thrown when that path does not start with the full base folder,
        /// so "../x" under "/data/app/" is rejected.
        /// </summary>
        private string _entryName(string name)
        {
            string sep = Path.DirectorySeparatorChar.ToString();
            string basePath = Path.GetFullPath(string.IsNullOrEmpty(_location) ? "." : _location);
            // A trailing separator keeps the prefix test from accepting a sibling such as
            // "/data/app2" against "/data/app/"; the second half of the check below lets a target
            // equal to the base folder itself pass.
            if ((string.IsNullOrEmpty(_location) || _location.EndsWith("/") || _location.EndsWith(sep)) && !basePath.EndsWith(sep))
            {
                basePath += sep;
            }
            string target = Path.GetFullPath(string.IsNullOrEmpty(_location) ? Path.Combine(basePath, name) : _location + name);
            if (!target.StartsWith(basePath, StringComparison.Ordinal) && !(target + sep).Equals(basePath, StringComparison.Ordinal))
            {
                throw new IOException("Zip entry is outside of the target folder: " + name);
            }
            return name;
        }

        /// <summary>
        /// Creates the folder _location plus dir, together with any missing parent folders.
        /// </summary>
        private void _dirChecker(string dir)
        {
            Java.IO.File f = new Java.IO.File(_location + dir);

            if (!f.IsDirectory)
            {
                f.Mkdirs();
            }
        }


    }
}
