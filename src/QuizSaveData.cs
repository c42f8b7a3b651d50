/*
 * Holds quiz session state in static fields that any code can reach: exam, token, start time, the
 * results to send and flags such as IsFastLogin. InitialAll gives QuizSendGamedata a fresh
 * JsonData and resets the flags, start time, exam ID and token. It leaves the loaded quiz data
 * untouched.
 */
using UnityEngine;
using LitJson;

public class QuizSaveData : MonoBehaviour
{
    public static string AssetBundleName = "";
    public static string ExamID = "";
    public static string Access_token_pretest= "";

    public static bool IsPlayingQuiz = false;
    public static JsonData GameJsonArray;
    public static int NowPlayingQuizID = 0;
    public static JsonData QuizAllData;
    public static float StartTime = 0;
    public static JsonData QuizSendGamedata;
    public static int OneGameStage;
    public static int IsFastLogin;

    public static QuizFlowControl flowControl;
    public static void InitialAll()
    {
        QuizSendGamedata = new JsonData();
        IsPlayingQuiz = false;
        NowPlayingQuizID = 0;
        StartTime = 0;
        ExamID = "";
        Access_token_pretest= "";
        IsFastLogin = 0;
    }

}
