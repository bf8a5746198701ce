namespace Teldanor.Ecdis.Primitives
{
    /// <summary>
    /// Each member has an explicit number, so reordering members keeps each value.
    /// </summary>
    public enum EcdisPrimitiveType
    {
        // the following primitives are supported
        EC_P_PRIM = 4,
        EC_S_PRIM = 5, 
        EC_L_PRIM = 6,
        EC_A_PRIM = 7

    };
}
