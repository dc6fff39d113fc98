/*
 * Attribute with one flag, given at construction and settable later, saying whether a property is
 * groupable.
 */
using System;

namespace BrideLor.UI.GroupTrees.ComponentModel
{
    public class GroupeTreeGroupableAttribute : Attribute
    {
        private bool _groupable;

        public bool Groupable {
            get { return _groupable; }
            set { _groupable = value; }
        }

        public GroupeTreeGroupableAttribute(bool groupable)
        {
            _groupable = groupable;
        }
    }
}
