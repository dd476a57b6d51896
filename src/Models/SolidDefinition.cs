/*
 * Keeps a name with a list of definition strings and tells whether a string matches any entry,
 * ignoring letter case.
 */
using System;
using System.Collections.Generic;

namespace DraviTix.Models
{
    internal class SolidDefinition
    {
        public string Name { get; set; }

        List<string> definitions;

        public SolidDefinition(string name)
        {
            Name = name;
            definitions = new List<string>();
            // Seeding the list with the name lets FindDefinition match the name itself.
            definitions.Add(this.Name);
        }

        public void AddDefinition(string def)
        {
            this.definitions.Add(def);
        }

        public bool FindDefinition(string def)
        {
            return this.definitions.FindIndex(e => e.ToUpper() == def.ToUpper()) >= 0;
        }

    }
}
