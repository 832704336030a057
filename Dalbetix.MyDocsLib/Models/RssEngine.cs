/*
 * Internal class with only an empty parameterless constructor and no state.
 */
using Caliburn.Micro;

namespace Dalbetix.MyDocsLib.Models
{
    class RssEngine
    {
        public RssEngine(){}
    }
}
