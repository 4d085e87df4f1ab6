/*
 * Plays one scripted round against Level: with bus1 chosen before the level is built, it kicks the
 * vehicle, punches the soldier until its health is gone, presses transform twice and then play
 * again, printing the resulting state after each step.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

// Starts Level1 with the robot chosen and plays a short round, printing what came of each step.
PlayerPrefs.SetString("selectedbus", "bus1");
var level = new Level();
level.Start();
level.Frame();
Console.WriteLine($"start: robot active {level.robot.activeSelf}, YouWon {level.youWon.activeSelf}");

level.character.currentState = Megatron2AnimationStates.Kick;
level.Frame();
level.Touch(level.vehicle, level.foot);
Console.WriteLine($"kick: score {ScoreManager.score}, vehicle velocity {level.vehicle.GetComponent<Rigidbody>().velocity}");

level.character.currentState = Megatron2AnimationStates.Punch;
level.Frame();
// Ends only when punches drive health to zero or below; at 30 a punch, as in the tests, 200 takes
// seven.
while (level.soldier.EnemyHealth > 0)
{
    level.Touch(level.soldier, level.hand);
    Console.WriteLine($"punch: soldier health {level.soldier.EnemyHealth}");
}
level.Frame();
Console.WriteLine($"YouWon {level.youWon.activeSelf}");

for (int press = 0; press < 2; press++)
{
    level.transformButton.onClick.Invoke();
    Console.WriteLine($"transform: car active {level.car.activeSelf}, robot active {level.robot.activeSelf}");
}

level.playAgainButton.onClick.Invoke();
Console.WriteLine($"play again: scene {SceneManager.GetActiveScene().name} loaded, its old objects gone: {GameObject.FindGameObjectWithTag("Player") == null}");
