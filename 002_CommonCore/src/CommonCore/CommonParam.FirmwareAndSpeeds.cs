/*
 * Reads a TreeStructure to decide two configuration questions: whether both firmware version
 * strings mark it as Galrivan firmware, and which communication speeds to offer. Dict_Rychlosti
 * walks Constants.Rychlosti by index and filters entries using SystemData's Umi_ELCOR3 flag and
 * the caller's IR flag.
 */
using System.Collections.Generic;
using Telves.Comms.Core;
using static Telves.Comms.Core.DataFabric.PARAM;


namespace CommonCore
{
    /// <summary>
    /// Třída pro sdílené položky (sdělené z více tříd)
    /// </summary>
    public static partial class CommonParam
    {
        /// <summary>
        /// Je firmware Galrivan
        /// </summary>
        /// <param name="treeStructure"></param>
        /// <returns></returns>
        public static bool jeGalrivanFW(TreeStructure treeStructure)
        {
            // Both the application and the meter firmware version must contain "ELC3"; if only one
            // does, the result is false.
            if (treeStructure.ConstParam.VerzeAppFW.Contains("ELC3") && treeStructure.ConstParam.VerzeMetrFW_E3.Contains("ELC3"))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Zaplní Dictionary s typy rychlostí pro konfiguraci
        /// </summary>
        /// <returns></returns>
        public static Dictionary<object, string> Dict_Rychlosti(TreeStructure treeStructure, bool jeIR)
        {
            Dictionary<object, string> dict = new Dictionary<object, string>();
            // Keys are the array indices, boxed as int, and values are the speeds' text.
            for (int i = 0; i < Constants.Rychlosti.Length; i++)
            {
                string value = Constants.Rychlosti[i].ToString();

                // Indices 0 to 2 are never added.
                if (i > 2)
                {
                    // When Umi_ELCOR3 is set, every index from 3 up is added, whatever jeIR is.
                    if ((treeStructure.SystemData as SYSTEMDATA).Umi_ELCOR3)
                    {
                        dict.Add(i, value);
                    }
                    else
                    {
                        if (jeIR)
                        {   // Přidá jenom zvolené rychlosti
                            // For IR, only indices 3 to 6 remain; an eight-entry array yields keys
                            // 3, 4, 5 and 6.
                            if (i < 7) { dict.Add(i, value); }
                        }
                        else
                        {
                            dict.Add(i, value);
                        }
                    }
                }
            }

            return dict;
        }
    }
}
