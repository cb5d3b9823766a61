using System;
using System.Collections.Generic;

namespace SudokuCracker
{
    class Program
    {
        /// <summary>
        /// Givens are stored negative, blanks as 0 and placed guesses as positive, so the sign
        /// alone tells a fixed cell from a guessed one.
        /// </summary>
        private static int[,] grid;
        /// <summary>
        /// Holds the digits placed so far, in fill order. Popping one gives the digit that the
        /// previous blank held.
        /// </summary>
        private static Stack<int> guesses = new Stack<int>();        
        static void Main(string[] args)
        {
            // Read and parse sudoku grid format
            grid = new int[9,9];
            
            for(int r = 0; r < 9; r++)
            {
                string line = Console.ReadLine();
                
                // Each line needs at least nine characters, each a single digit. int.Parse throws
                // on anything else, so no separators are allowed.
                for(int c = 0; c < 9; c++)
                {
                    // Parse and then convert into all negatives
                    grid[r, c] = int.Parse(line.Substring(c, 1)) * -1;
                }
            }
            
            // Let the people know
            Console.Clear();
            Console.Write("Solving.... ");
            
            // Crack it!
            var startTime = DateTime.Now; bool solved = Crack();
            var lenTime = DateTime.Now.Subtract(startTime);
            // DateTime.Now gives wall-clock time, so very short solves may show 0ms.
            Console.WriteLine((long)lenTime.TotalMilliseconds + "ms");
            if(solved) Print(); else Console.WriteLine("No solution");
            Console.WriteLine("\n\nPress any key to continue...");
            Console.ReadLine();
            // Done!
        }
        
        // Brute force it with backtracking; false when the puzzle has no solution
        private static bool Crack()
        {
            // (i, j) is the current cell and num is the next digit to try there, from 1 to 9.
            int i = 0, j = 0, num = 1;
            
            while(true)
            {
                // Only set blank
                if(grid[i, j] < 0)
                    if(!GoNext(ref i, ref j)) return true;
                
                // A rejected digit moves on to the next one. Once 9 has failed, the search
                // backtracks to the previous guess.
                if(!IsValid(i, j, num))
                    if(num < 9) 
                    {
                        num++; continue;  // Make new guess
                    }
                    else
                    {
                        // The previous blank resumes from the digit it held, so digits below it
                        // are not tried again.
                        if(guesses.Count == 0) return false; // No guess left: no solution
                        num = guesses.Pop(); // Recheck last guess
                        
                        // Reset and backtrack in box
                        grid[i, j] = 0;      
                        // GoBack skips negative cells, so it stops on the most recent guessed
                        // blank.
                        GoBack(ref i, ref j); 
                    }
                else
                {
                    // Set and add to guess history
                    grid[i, j] = num;     
                    guesses.Push(num);    
                    
                    // Reset last guess and continue brute forcing
                    num = 1;
                    if(!GoNext(ref i, ref j)) return true;
                }
            }
        }
        
        // Go to previously blanked box
        private static void GoBack(ref int i, ref int j)
        {
            if(j > 0)
                j--;
            else
            {
                j = 8;
                i--;
            }
            
            if(grid[i, j] < 0)
                GoBack(ref i, ref j);
        }
        
        // Go to next blank box
        private static bool GoNext(ref int i, ref int j)
        {
            // Stop condition
            if(i == 8 && j == 8) return false;
            
            if(j < 8)
                j++;
            else
            {
                j = 0; 
                i++;
            }
            
            // Skip given numbers
            if(grid[i, j] < 0)
                GoNext(ref i, ref j);
            
            // Got it
            return true;
        }
        
        // Print solution
        private static void Print()
        {
            for(int i = 0; i < 9; i++)
            {
                // A rule comes before rows 0, 3 and 6, and one more after the loop closes the
                // grid.
                if(i % 3 == 0) Console.WriteLine("+---+---+---+");
                
                for(int j = 0; j < 9; j++)
                {
                    if(j % 3 == 0) Console.Write("|");
                    // Abs turns the negative givens back into their digits for display.
                    Console.Write(Math.Abs(grid[i, j]));
                }
                
                Console.WriteLine("|");
            }
            
            Console.WriteLine("+---+---+---+");
        }
        
        // Check if this is a candidate for filling box (i, j)
        private static bool IsValid(int i, int j, int num)
        {
            // Check for sudoko rules 
            for(int a = 0; a < 9; a++)
            {
                // Math.Abs makes givens count as conflicts too. Blanks are 0 and never match a num
                // from 1 to 9.
                if(Math.Abs(grid[i, a]) == num) return false;
                if(Math.Abs(grid[a, j]) == num) return false;
            }
            
            // Offsets
            int I = i / 3;    // Box row
            // Integer division maps columns 0–2, 3–5 and 6–8 to boxes 0, 1 and 2. For example, j =
            // 7 gives J = 2, and the box covers columns 6 to 8.
            int J = j / 3;    // Box col
            
            // Check the 3x3 box for a match
            for(int a = I * 3; a < I * 3 + 3; a++)
                for(int b = J * 3; b < J * 3 + 3; b++)
                    if(Math.Abs(grid[a, b]) == num)
                        return false;
            
            return true;
        }
    }
}
