/*
 * Runs the startup license check and, when this PC is not yet authenticated, a dialog-driven
 * authentication that records the PC's unique information. AuthenticateLicense calls
 * CheckAuthenticatedLicense, which loads the license file data and the PC's unique information,
 * then tests in order the done date, the expiry, whether authenticated PC information exists and
 * whether it matches. An UnAuthenticated result may open LisenceAuthenticateForm, which is handed
 * this instance, and EventAuthenticateLisenceHandler checks the number typed there. Results travel
 * as ReturnValue<string>, whose Value carries the message code that DispMessageBox shows.
 */
using System;
using System.Windows.Forms;
using TaltaNia.Data;
using System.IO;
using System.Management;

namespace TaltaNia
{
	/// <summary>
	/// LisenceAuthentication クラス
	/// </summary>
	/// <remarks>
	/// <p>ソフト起動時、ライセンス認証を行う機能を提供する。<br />
	/// </p>
	/// <p>・ライセンス認証</p>
	/// <p>・認証済みPC固有情報の書き込み</p>
	/// </remarks>
    public class LicenseAuthentication
    {
        /// <summary>
        /// Created once in the constructor and used by every method here, so all checks and writes
        /// in one authentication run act on the same object.
        /// </summary>
        LicenseFileManagement LicenseFileManagement;

        /// <summary>
        /// CheckAuthenticatedLicense calls GetPcUniueInfoData on this object, and
        /// AuthenticateLicense later passes the same object to WriteAuthenticatedPcUniqueInfo, so
        /// that write relies on the check having run first.
        /// </summary>
        PCUniqueInfoData PCUniqueInfoData;

        /// <summary>
        /// Assigned only while AuthenticateLicense shows the dialog;
        /// EventAuthenticateLisenceHandler reads its text box, so the handler must not run while
        /// this is still null.
        /// </summary>
        LisenceAuthenticateForm LisenceAuthenticateForm;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <remarks>コンストラクタ</remarks>
        public LicenseAuthentication(){
            LicenseFileManagement = new LicenseFileManagement();
            PCUniqueInfoData = new PCUniqueInfoData();
        }

		#region Method

        /// <summary>
		/// ライセンス認証
		/// </summary>
		/// <remarks>
		/// <p>ライセンス認証機能として、以下の処理を行います。</p>
		/// <p>・ライセンスファイル情報取得</p>
		/// <p>・PC固有情報取得</p>
        /// <p>・作日判定</p>
		/// <p>・認証済PC固有情報存在判定</p>
		/// <p>・認証済PC固有情報一致判定</p>
		/// <p>・認証済PC固有情報出力</p>
		/// <p>・作日書込</p>
		/// </remarks>
        /// <returns>最終の結果</returns>
        public ReturnValue<string> AuthenticateLicense()
        {
            try
            {
                //---------------------------------------------
				// 処理開始ログ
				//---------------------------------------------
				Log.MethodStart();

				ReturnValue<string> rvResult = null;

                //---------------------------------------------
                // ライセンス認証チェック
                //---------------------------------------------
                rvResult = CheckAuthenticatedLicense();

                // An already authenticated PC returns success at once, skipping the dialog and
                // both writes.
                if (rvResult.ReturnCode == ErrorCode.None)
                {
                    Log.TraceLog.Write("LCS認証成功。");

                    return ReturnValue.CreateDefault<string>(ErrorCode.None);
                }

                //---------------------------------------------
				// 未認証の場合、認証フォーム表示
				//---------------------------------------------

                if (rvResult.ReturnCode == ErrorCode.UnAuthenticated)
                {
                    //---------------------------------------------
                    // LCS運用中の場合のみ、認証フォーム表示
                    //---------------------------------------------

                    Log.TraceLog.Write("LCS未認証。");

                    // When this is false the dialog is skipped, yet the code falls through and
                    // still writes the PC information and the done date, so the PC passes without
                    // any number being entered.
                    if(LicenseFileManagement.IsOperationLicense())
                    {
                        Log.TraceLog.Write("LCS認証運用中。");

                        this.LisenceAuthenticateForm = new LisenceAuthenticateForm(this);

                        // Any dialog result other than OK, such as the quit or cancel button,
                        // disposes the form and returns AuthenticateFailure with code 9999,
                        // without showing a message box.
                        if (this.LisenceAuthenticateForm.ShowDialog() != DialogResult.OK)
                        {
                            Log.TraceLog.Write("終了ボタン or キャンセルボタンが押されました。");

                            //---------------------------------------------
                            // フォーム終了処理
                            //---------------------------------------------

                            this.LisenceAuthenticateForm.Dispose();

                            return ReturnValue.Create<string>(ErrorCode.AuthenticateFailure, "9999");
                        }

                        Log.TraceLog.Write("OKボタンがクリックされました。");

                        //---------------------------------------------
                        // フォーム終了処理
                        //---------------------------------------------

                        this.LisenceAuthenticateForm.Dispose();
                    }                  
                    
                    //---------------------------------------------
                    // 認証済PC固有情報出力
                    //---------------------------------------------

                    rvResult = LicenseFileManagement.WriteAuthenticatedPcUniqueInfo(PCUniqueInfoData);

                    // A failed write is shown using its own Value as the message code, then recast
                    // as AuthenticateFailure so the caller sees a single failure code.
                    if (rvResult.ReturnCode != ErrorCode.None)
                    {
                        Log.TraceLog.Write("認証済PC固有情報書込失敗。");

                        DispMessageBox(rvResult);

                        rvResult.ReturnCode = ErrorCode.AuthenticateFailure;

                        return rvResult;
                    }

                    Log.TraceLog.Write("認証済PC固有情報書込成功。");

                    //---------------------------------------------
                    // 作日書込
                    //---------------------------------------------

                    rvResult = LicenseFileManagement.WriteDoneDate();

                    if (rvResult.ReturnCode != ErrorCode.None)
                    {
                        Log.TraceLog.Write("不要にした日書込失敗。");

                        // A failed done-date write is only logged and downgraded to None, so
                        // authentication still counts as successful; the returned object keeps
                        // whatever Value the write produced.
                        rvResult.ReturnCode = ErrorCode.None;

                        return rvResult;
                    }

                    Log.TraceLog.Write("不要にした日書込成功。");

                    return ReturnValue.CreateDefault<string>(ErrorCode.None);
                }

                //---------------------------------------------
				// 認証失敗の場合
				//---------------------------------------------

                if(rvResult.ReturnCode == ErrorCode.AuthenticateFailure)
                {
                    Log.TraceLog.Write("LCS認証失敗。");

                    //---------------------------------------------
                    // メッセージ表示
                    //---------------------------------------------

                    DispMessageBox(rvResult);

                    // The Value set by the check picks the message, for example 1053 when
                    // IsEnableLicenseDate returned false; the return code is fixed to
                    // AuthenticateFailure either way.
                    rvResult.ReturnCode = ErrorCode.AuthenticateFailure;

                    return rvResult;
                }

                //---------------------------------------------
                // その他
                //---------------------------------------------

                Log.TraceLog.Write("予期しないエラーが発生しました。");

                // Any other return code lands here; Value is overwritten with 9999 before display,
                // so the message box uses that code whatever the check left in Value.
                rvResult.Value = "9999";

                //---------------------------------------------
                // メッセージ表示
                //---------------------------------------------

                DispMessageBox(rvResult);

                rvResult.ReturnCode = ErrorCode.AuthenticateFailure;

                return rvResult;

            }
            catch (Exception ex)
            {
                Log.ErrorLog.Write(ex);

                Log.TraceLog.Write("予期しないエラーが発生しました。");

                // Exceptions thrown in this method, including from the dialog, DispMessageBox and
                // the writes, end here: the user sees a fixed system-error box and the caller gets
                // AuthenticateFailure with 9999.
                MessageBox.Show("システムエラーが発生しましたので、ソフトを終了致します。\r\n再起動後も同じメッセージが出る場合には、お手数ですがサポート先へご連絡をお願い致します。", "ディジタル式運行記録計 利用者ソフト", MessageBoxButtons.OK, MessageBoxIcon.Error);

                return ReturnValue.Create<string>(ErrorCode.AuthenticateFailure, "9999");
            }
            finally
            {
                // Runs on every return path, including the early returns inside try, so start and
                // end logs stay paired.
                Log.MethodEnd();
            }
        }

        /// <summary>
		/// 認証確認
		/// </summary>
		/// <remarks>
		/// <p>認証処理として、以下の処理を行います。</p>
		/// <p>・ライセンスファイル情報取得</p>
		/// <p>・PC固有情報取得</p>
        /// <p>・作日判定</p>
		/// <p>・認証済PC固有情報存在判定</p>
		/// <p>・認証済PC固有情報一致判定</p>
		/// </remarks>
        /// <returns>最終の結果</returns>
        public ReturnValue<string> CheckAuthenticatedLicense()
        {
            try
            {
                //---------------------------------------------
				// 処理開始ログ
				//---------------------------------------------
				Log.MethodStart();

				ReturnValue<string> rvResult = null;

                // ライセンスファイル情報取得
                rvResult = LicenseFileManagement.GetLicenseFileData();
               
                // Each load failure is recast as AuthenticateFailure while keeping that step's
                // Value, so a load error never reaches the dialog path and its own message code is
                // shown.
                if (rvResult.ReturnCode != ErrorCode.None)
                {
                    Log.TraceLog.Write("LCSF取得失敗。");

                    rvResult.ReturnCode = ErrorCode.AuthenticateFailure;

                    return rvResult;
                }

                Log.TraceLog.Write("LCSF取得成功。");

                
                rvResult = PCUniqueInfoData.GetPcUniueInfoData();

                if (rvResult.ReturnCode != ErrorCode.None)
                {
                    Log.TraceLog.Write("PC固有情報取得失敗。");

                    rvResult.ReturnCode = ErrorCode.AuthenticateFailure;

                    return rvResult;
                }

                Log.TraceLog.Write("PC固有情報取得成功。");

                //---------------------------------------------
                // 作日判定
                //---------------------------------------------

                if (LicenseFileManagement.IsExistDoneDate())
                {
                    Log.TraceLog.Write("不要にした日存在。");

                    // Order matters: an existing done date fails with 1054 before the expiry is
                    // examined, and an expired license fails with 1053 before the PC information
                    // is checked, so neither case can reach the UnAuthenticated dialog path.
                    return ReturnValue.Create<string>(ErrorCode.AuthenticateFailure, "1054");
                }

                Log.TraceLog.Write("不要にした日非存在。");

                //---------------------------------------------
                // 有効期限判定
                //---------------------------------------------

                if (!LicenseFileManagement.IsEnableLicenseDate())
                {
                    Log.TraceLog.Write("LCS期限無効。");

                    return ReturnValue.Create<string>(ErrorCode.AuthenticateFailure, "1053");
                }

                Log.TraceLog.Write("LCS期限有効。");

                //---------------------------------------------
                // 認証済PC固有情報存在判定
                //---------------------------------------------

                if (!LicenseFileManagement.IsExistAuthenticatedPcUniqueInfo())
                {
                    Log.TraceLog.Write("認証済PC固有情報非存在。");

                    // Only this case yields UnAuthenticated, the one result that lets
                    // AuthenticateLicense open the dialog and write the PC information.
                    return ReturnValue.Create<string>(ErrorCode.UnAuthenticated, "1055");
                }

                Log.TraceLog.Write("認証済PC固有情報存在。");

                //---------------------------------------------
                // 認証済PC固有情報一致判定
                //---------------------------------------------

                if (!LicenseFileManagement.IsMatchAuthenticatedPcUniqueInfo(PCUniqueInfoData))
                {
                    Log.TraceLog.Write("認証済PC固有情報不一致。");

                    // Stored information that does not match this PC is a hard failure rather than
                    // UnAuthenticated, so no re-authentication dialog is offered.
                    return ReturnValue.Create<string>(ErrorCode.AuthenticateFailure, "1056");
                }

                Log.TraceLog.Write("認証済PC固有情報一致。");

                return ReturnValue.CreateDefault<string>(ErrorCode.None);

            }
            catch (Exception ex)
            {
                Log.ErrorLog.Write(ex);

                Log.TraceLog.Write("予期しないエラーが発生しました。");

                // Exceptions are turned into a failure result instead of propagating;
                // AuthenticateLicense then reports it through its AuthenticateFailure branch.
                return ReturnValue.Create<string>(ErrorCode.AuthenticateFailure, "9999");
            }
            finally
            {
                Log.MethodEnd();
            }
        }

        /// <summary>
		/// メッセージボックス表示
		/// </summary>
		/// <param name="rvResult"></param>
		/// <remarks>
		/// <p>メッセージボックスを表示する。</p>
		/// </remarks>
		public void DispMessageBox(ReturnValue<string> rvResult)
		{
			try
			{
				//---------------------------------------------
				// 処理開始ログ
				//---------------------------------------------
				Log.MethodStart();

				//---------------------------------------------
				// LCS未認証かつ、LCS認証非運用中
				//---------------------------------------------
				if (!Directory.Exists(ConfigData.Settings.Path.LicenseFolderPath))
				{
					// A missing license folder, checked on every call, overrides the passed Value
					// so the message code shown is 9999; the class ID and line number from
					// OriginReturnLocation accompany either message.
					Log.TraceLog.Write("LCS認証非運用中。");

					// LCS未認証
					Message.Show("9999", Constants.DisplayID.LisenceAuthenticateForm, rvResult.OriginReturnLocation.ClassID, rvResult.OriginReturnLocation.FileLineNumber, MessageBoxButtons.OK);

					return;
				}

                Log.TraceLog.Write("LCS認証運用中。");

                Message.Show(rvResult.Value, Constants.DisplayID.LisenceAuthenticateForm, rvResult.OriginReturnLocation.ClassID, rvResult.OriginReturnLocation.FileLineNumber, MessageBoxButtons.OK);

            }
            catch (Exception)
		    {
                // Rethrows unchanged, so errors reach the caller while finally still writes the
                // end log.
                throw;
            }
            finally
			{
				Log.MethodEnd();
			}
        }

        /// <summary>
        /// OKボタン押下処理。
        /// </summary>
        /// <remarks>
        /// <p>一致していれば、認証画面閉じる。<br />
        /// 不一致であれば、メッセージを表示する。<br />
        /// </p>
        /// </remarks>
        public void EventAuthenticateLisenceHandler(object sender, EventArgs e)
        {
            try
            {
                //---------------------------------------------
				// 処理開始ログ
				//---------------------------------------------
				Log.MethodStart();

                ReturnValue<string> rvResult;

                // The typed number is read directly from the form's text box at the moment the
                // handler runs and judged by MatchInputAuthenticateNumber.
                rvResult = LicenseFileManagement.MatchInputAuthenticateNumber(LisenceAuthenticateForm.authenticateTxtBox.Text);

                                if (rvResult.ReturnCode == ErrorCode.None)
                {
                    Log.TraceLog.Write("認証番号一致。");

                    // On a match only the form's own closing method is called; no result is
                    // returned from this handler.
                    this.LisenceAuthenticateForm.LisenceAuthenticateForm_FormClosing();
                }
                else
                {
                    Log.TraceLog.Write("認証番号不一致。");

                    // On a mismatch the box is cleared before the message is shown, and the
                    // failure's Value chooses that message.
                    this.LisenceAuthenticateForm.LicenseAuthenticateNumberClear();

                    DispMessageBox(rvResult);
                }
            }
            catch (Exception)
            {
                // Exceptions propagate to whatever invoked the handler; finally keeps the end log.
                throw;
            }
            finally
            {
                Log.MethodEnd();
            }
        }

		#endregion
    }
}
