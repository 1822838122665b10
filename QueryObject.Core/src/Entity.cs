/*
 * Abstract base giving every entity a settable Guid identity.
 */
using System;

namespace QueryObject.Core
{
    public abstract class Entity
    {
        private Guid _id;

        public Guid Id
        {
            get { return _id; }
            set { _id = value; }
        }
    }
}
