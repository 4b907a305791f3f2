using System;

namespace OoModel
{
    /// <summary>
    /// OOFEM solver options, serialized with <see cref="nflib.opts"/>.
    /// </summary>
    [Serializable]
    public class OOFEMopts
    {
    }
}
