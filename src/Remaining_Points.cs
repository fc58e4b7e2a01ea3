/*
 * Holds a collected/remaining pair for a text display; each SetPoints call moves one point from
 * remaining to collected.
 */
using TMPro;
using UnityEngine;

public class Remaining_Points : MonoBehaviour
{
    public int remainingPoints = 53;
    public int collectedPoints;
    public TextMeshProUGUI pointsText;

    private void SetPoints()
    {
        remainingPoints--;
        collectedPoints++;
        pointsText.SetText("{}/{}", collectedPoints, remainingPoints);
    }
}
