/*
 * Starts a pretest: getquiz finds the exam QuizSaveData.ExamID among the child's pretests of
 * lobby/GetPreTest (kept in the memory cache) and fills QuizSaveData for the chain of games (the games'
 * scenes in order, the stages of each, the questions, their bundle and token, and whether it is a
 * fast-login pretest), then goes to the first game's scene.
 */
using LitJson;
using UnityEngine;

public class QuizManager : MonoBehaviour
{
    public void getquiz(int isFastLogin = 0)
    {
        string examId = QuizSaveData.ExamID;
        WwwTextLoader loader = WwwTextLoader.Create();
        loader.Setup.BaseUrl = ServerDefine.GameServerHost + "lobby/GetPreTest";
        loader.Setup.Get.Add("ChildID", PlayerPrefs.GetString("cid"));
        loader.Setup.IsUsedMemoryCache = true;
        loader.AddExceptionHandler<UIWwwGameLoaderRetry>();
        loader.AddLoading<UIWwwLoading>();
        loader.OnLoadedFinish += (string content) => StartQuiz(examId, isFastLogin, JsonMapper.ToObject(content.Substring(content.IndexOf("["))));
        loader.Load();
    }

    private void StartQuiz(string examId, int isFastLogin, JsonData pretests)
    {
        for (int i = 0; i < pretests.Count; i++)
        {
            JsonData quiz = pretests[i];
            if ((string)quiz["ExamID"] != examId)
            {
                continue;
            }
            QuizSaveData.InitialAll();
            QuizSaveData.IsPlayingQuiz = true;
            QuizSaveData.IsFastLogin = isFastLogin;
            QuizSaveData.ExamID = examId;
            PlayerPrefs.SetString("ExamId", examId);
            QuizSaveData.QuizAllData = quiz;
            QuizSaveData.GameJsonArray = quiz["games"];
            QuizSaveData.OneGameStage = (int)quiz["stage"];
            QuizSaveData.AssetBundleName = (string)quiz["bundle"];
            QuizSaveData.Access_token_pretest = (string)quiz["question"]["token"];
            QuizSaveData.StartTime = Time.time;
            Teleportation.Goto((string)QuizSaveData.GameJsonArray[0]);
        }
    }
}
