/*
 * Holds a static CooLProtocol1 instance, an untyped billing data list and minimum form dimensions,
 * all shared program-wide.
 */
using System.Collections;

namespace LormeVik.BillingHistory
{
    public class BillingGlobal
    {
        public static CooLProtocol1 objCoolProtocol1 = new CooLProtocol1();
        public static ArrayList billingDataList = new ArrayList();

        public const int FormMinWidth = 607;
        public const int FormMinHeight = 357;
    }
}
