// Stand-in for the store's billing (it can't be had here): the application is unpaid, its trial
// has expired. Only a test's own call sets another state.
namespace CPC.PlatformDepended
{
    public static class AppBilling
    {
        static IAppBilling.ERegState _State = IAppBilling.ERegState.ExpiredTrial;
        static int _TrialDays;

        /// <summary>
        /// trialdays gets the days left of a running trial.
        /// </summary>
        public static IAppBilling.ERegState GetRegState(ref int trialdays)
        {
            trialdays = _TrialDays;
            return _State;
        }

        /// <summary>
        /// For tests: the store answers this state from now on.
        /// </summary>
        internal static void SetStateForTest(IAppBilling.ERegState state, int trialDays)
        {
            _State = state;
            _TrialDays = trialDays;
        }
    }
}
