// Stand-in for Product Portfolio, the application the launcher starts; the real one can't be had.
using System;

namespace ProductPortfolio
{
    class Program
    {
        static void Main(string[] args)
        {
            Console.WriteLine("Product Portfolio is running.");
        }
    }
}
