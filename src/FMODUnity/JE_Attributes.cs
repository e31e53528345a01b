/*
 * Two empty PropertyAttribute subclasses that only mark fields and carry no data.
 */
using UnityEngine;

namespace FMODUnity
{
    public class BankRefAttribute : PropertyAttribute
    {
        public BankRefAttribute()
        {
        }
    }

    public class EventRefAttribute : PropertyAttribute
    {
        public EventRefAttribute()
        {
        }
    }
}
