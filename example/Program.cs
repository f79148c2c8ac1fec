/*
 * Builds the scene, lets it run for a while, then prints the home team text and one line per
 * top-ten row: its rank, name, score and the number of shown weapon images.
 */
using System;
using UnityEngine;

/// <summary>
/// Runs the challenge screen for two seconds and prints what it shows.
/// </summary>
public static class Program
{
    public static void Main()
    {
        ChallengeUIManager ui = ChallengeScene.Build();
        MonoBehaviour.RunSeconds(2);
        Console.WriteLine(ui.uiHome.team.text);
        foreach (Transform row in ui.toptenManager.scrollView.itemRoot)
        {
            ChallengeToptenScrollViewItem item = row.GetComponent<ChallengeToptenScrollViewItem>();
            int weapons = 0;
            foreach (var image in item.weapons)
            {
                weapons += image.gameObject.activeSelf ? 1 : 0;
            }
            // When a row's number text is hidden, its rank is shown by imgNo instead, so that
            // image's sprite name is printed.
            string rank = item.txtNo.gameObject.activeSelf ? item.txtNo.text : item.imgNo.sprite.name;
            Console.WriteLine(rank + "  " + item.input.text + "  " + item.txtScore.text + "  weapons: " + weapons);
        }
    }
}
