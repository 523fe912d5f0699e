/*
 * Holds game state as static fields, so the values outlive scene loads and any script can read or
 * change them. The flags record picked-up items, and Progress tracks the current level from 1 to
 * 4. Dialog selects the scene GlobalHeal plays.
 */
using UnityEngine;

public static class Global
{

public static int Headflag = 0;
public static int Aflag = 0;
public static int FFlag = 0;
public static int Sflag = 0;
public static int Hflag = 0;
public static int STR = 0;
public static int Fchoise = 0;
public static int Echoise = 0;
public static int Step = 0;
public static int FightStatus = 0;
public static int Progress = 0;
public static int Cloackflag = 0;
public static int End = 0;
public static int idle = 0;
public static int Dialog = 0;
public static int TDflag = 0;

/// <summary>
/// The G1 to G4 strength and health pairs belong to Progress 1 to 4; HPBAR draws the enemy bar from
/// the pair matching Progress.
/// </summary>
public static int G1STR = 25;
public static int G2STR = 35;
public static int G3STR = 40;
public static int G4STR = 50;

public static float HP = 100;
public static float MAXHP = 100;

public static float G1HP = 100;
public static float G1MAXHP = 100;

public static float G2HP = 110;
public static float G2MAXHP = 110;

public static float G3HP = 120;
public static float G3MAXHP = 120;

public static float G4HP = 140;
public static float G4MAXHP = 140;



/// <summary>
/// Starting counts for the button mini-games: circle1 counts mini1 down from nine buttons and Tri1
/// counts mini3 down from eight.
/// </summary>
public static int mini1 = 9;
public static int mini2 = 8;
public static int mini3 = 8;
public static int mini4 = 7;

}
