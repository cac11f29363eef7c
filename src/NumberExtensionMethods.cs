public static class NumberExtensionMethods
{
    /// <summary>
    /// The remainder in 0 to modulus - 1, for negative numbers too: -1.Mod(3) is 2.
    /// </summary>
    public static int Mod(this int number, int modulus)
    {
        return (number % modulus + modulus) % modulus;
    }
}
