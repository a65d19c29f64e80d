/// <summary>
/// Wraps text by inserting a newline after the last space once a line passes the limit; existing
/// newlines restart counting, and a spaceless run longer than the limit stays unbroken.
/// </summary>
public class Wordwrap {
    public Wordwrap() {
    }

    public static string Wrap(string inString, int inMaxLength) {
        string result = inString;
        int lastSpace = -1;
        int lineLength = 0;
        
        for (int i = 0; i < result.Length; i++) {
            if (result[i] == ' ') {
                lastSpace = i;
            }
            else if (result[i] == '\n') {
                lineLength = 0;
                lastSpace = -1;
                continue;
            }
            
            lineLength++;
            if (lineLength > inMaxLength && lastSpace >= 0) {
                result = result.Insert(lastSpace + 1, "\n");
                // The next iteration lands on the inserted newline, which resets the counters.
                i = lastSpace;
                lineLength = 0;
            }
        }
        
        return result;
    }
}
