/*
 * Carries an unzip outcome: a success flag and directory names, whose list starts empty rather
 * than null.
 */
using System;
using System.Collections.Generic;

namespace Teldanor.MobileNav.Purchases
{
    class UnzipDirResult
    { 
        public bool success { get; set; }
        public List<String> directories { get; set; }
        public UnzipDirResult()
        {
            this.directories = new List<String>();
        }
    }
}
