/*
 * Builds a PropFunctions, exposed as IPropFunctions, from PropInfo entries keyed by int.
 */
using System.Collections.Generic;

namespace NSPropManager
{
    //------------------------------------------------------------
    class PropFunctonFactory
    {
        internal static IPropFunctions Create(Dictionary<int, PropInfo> infos)
        {
            return new PropFunctions(infos);
        }
    }
}
