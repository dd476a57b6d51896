using System;

namespace DraviTix.Models
{
    /// <summary>
    /// Name, owner and creation date of an input file.
    /// </summary>
    class FileDetails
    {
        /// <summary>
        /// File name without extension.
        /// </summary>
        public string Name { get; set; }
        public string JobName { get; set; }
        public string Owner { get; set; }
        public DateTime CreationDate { get; set; }
    }
}
