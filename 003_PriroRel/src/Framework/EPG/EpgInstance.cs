/*
 * Holds the shared guide storage, created when the class is first used.
 */
using EPG.Data;

namespace EPG
{
    public static class EpgInstance
    {
        public static EpgDataStorage MainStorage = new EpgDataStorage();
    }
}
