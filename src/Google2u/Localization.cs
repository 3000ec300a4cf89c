/*
 * Holds a table of LocalizationRow objects in a list and finds rows by position, with each rowIds
 * value used directly as the list index. Callers reach one shared object through Instance, which
 * is created the first time Instance is read. There are four lookups: two return the IGoogle2uRow
 * interface and two return the concrete LocalizationRow, and each pair takes either a rowIds value
 * or a member name as a string. The string overloads turn the name into a rowIds value with
 * Enum.Parse and then index Rows the same way. A caught lookup failure is written to the Unity log
 * with Debug.LogError, and the method returns null instead of a row.
 */
using Google2u;
using System.Collections.Generic;
using System;
using UnityEngine;

namespace Google2u
{
	sealed public partial class Localization : IGoogle2uDB
	{
		/// <summary>
		/// Every lookup indexes this list directly, so position N must hold the row for the rowIds
		/// member whose value is N. The list must be filled before the first lookup, or indexing
		/// throws NullReferenceException, which none of the catch blocks here handle.
		/// </summary>
		public List<LocalizationRow> Rows;
		
		/// <summary>
		/// Every read returns the same object, so all callers share one Rows list, and a change
		/// made through one caller is seen by the others.
		/// </summary>
		public static Localization Instance{ get { return NestedLocalization.instance; } }	
		
		/// <summary>
		/// The empty static constructor keeps the runtime from running the field initializer early.
		/// The Localization object is therefore built when NestedLocalization is first touched,
		/// which is the first read of Instance. The runtime runs a type initializer once, so only
		/// one instance is ever created this way.
		/// </summary>
		class NestedLocalization { static NestedLocalization() { } internal static readonly Localization instance = new Localization(); }	
		
		/// <summary>
		/// Satisfies the interface lookup by name. It gives the same row as GetRow(string) but
		/// typed as IGoogle2uRow. For example, "ID_PLAY" parses to 7 and returns Rows[7].
		/// </summary>
		public IGoogle2uRow GetGenRow( string in_RowString )
		{
			// Stays null when the catch block runs, so null is the failure result callers must
			// check for.
			IGoogle2uRow _ret = null;
				
			try
			{
				// Enum.Parse is case-sensitive here, so "id_play" does not match ID_PLAY and
				// throws ArgumentException.
				_ret = Rows[(int)(rowIds)Enum.Parse(typeof(rowIds), in_RowString)];
			}
			catch(ArgumentException)
			{
				// Three failures reach this block because they share the ArgumentException base
				// type. A null string throws ArgumentNullException. An unknown name throws
				// ArgumentException. A numeric string whose value falls outside Rows, such as
				// "-1", throws ArgumentOutOfRangeException from the List indexer. All three log
				// the same message.
				Debug.LogError(in_RowString + " is not a member of the rowIds enumeration.");
			}
			// Returns null after a logged failure, so callers that use the result directly get a
			// NullReferenceException later instead of at the lookup.
			return _ret;
		}
		
		/// <summary>
		/// Needs no parsing: the enum value is cast to int and used as the index. For example,
		/// ID_SHARE gives Rows[8].
		/// </summary>
		public IGoogle2uRow GetGenRow(rowIds in_RowID)
		{
			IGoogle2uRow _ret = null;
				
			try
			{
				// A rowIds value made by casting an arbitrary int, such as (rowIds)500, compiles
				// and reaches this indexer, so the range is limited only by the length of Rows.
				_ret = Rows[ (int)in_RowID ];
			}
			catch( KeyNotFoundException e )
			{
				Debug.LogError( in_RowID + " not found: " + e.Message );
			}
			return _ret;
		}
		
		/// <summary>
		/// Uses the same index as GetGenRow(rowIds), so for the same ID both return the same row
		/// object. This one keeps the concrete type, so callers need no cast.
		/// </summary>
		public LocalizationRow GetRow(rowIds in_RowID)
		{
			// Remains null unless the indexer returns a row.
			LocalizationRow _ret = null;
				
			try
			{
				_ret = Rows[(int)in_RowID];
			}
			catch(KeyNotFoundException e)
			{
				Debug.LogError(in_RowID + " not found: " + e.Message);
			}
			return _ret;
		}
		
		/// <summary>
		/// Follows the same parse-then-index path as GetGenRow(string) and returns the row typed as
		/// LocalizationRow.
		/// </summary>
		public LocalizationRow GetRow(string in_RowString)
		{
			LocalizationRow _ret = null;	
				
			// Enum.Parse also accepts a comma-separated list and combines the named values with
			// bitwise OR. "ID_PLAY, ID_SHARE" becomes 7 | 8 = 15, so it returns Rows[15], which is
			// ID_NOTIFICATIONS, rather than failing.
			try
			{
				// A numeric string that names no member still parses. For example, "477" parses,
				// and only fails once it passes the end of Rows.
				_ret = Rows[(int)(rowIds)Enum.Parse(typeof(rowIds), in_RowString)];
			}
			catch(ArgumentException)
			{
				// Like the interface overload, this block also receives null input and numeric
				// strings past the end of Rows, because ArgumentNullException and
				// ArgumentOutOfRangeException both derive from ArgumentException. The message
				// names the string even when the actual cause was the index range.
				Debug.LogError(in_RowString + " is not a member of the rowIds enumeration.");
			}
			// Returns null when the catch block ran, or the found row otherwise.
			return _ret;
		}
		
		/// <summary>
		/// Values run without gaps from 0 to 476, so a full table holds 477 rows. For example,
		/// ID_PLAY = 7 reads Rows[7]. Inserting, removing or reordering a member shifts every later
		/// index, so Rows must be rebuilt to match. The string overloads look members up by name,
		/// so renaming one breaks callers that pass the old name as a string.
		/// </summary>
		public enum rowIds
		{
				/// <summary>
				/// The five HEADER_ members hold indexes 0 to 4, so the first ID_ member,
				/// ID_LANGUAGE_DISPLAY_VALUE, reads Rows[5]. Passing "HEADER_CODE" or "0" to a
				/// string overload returns Rows[0] like any other row.
				/// </summary>
				HEADER_CODE = 0
				, HEADER_VALUE = 1
				, HEADER_UNITY_CODE = 2
				, HEADER_VALUE_3 = 3
				, HEADER_VALUE_4 = 4
				, ID_LANGUAGE_DISPLAY_VALUE = 5
				, ID_LOADING = 6
				, ID_PLAY = 7
				, ID_SHARE = 8
				, ID_SETTING = 9
				, ID_RANKS = 10
				, ID_ACHIEVE = 11
				, ID_RATE = 12
				, ID_STORE = 13
				, ID_SOUND = 14
				, ID_NOTIFICATIONS = 15
				, ID_ANIMALS = 16
				, ID_BIRDS = 17
				, ID_SHOW_AD = 18
				, ID_RATE_US = 19
				, ID_FULL = 20
				, ID_FULL_LIFE = 21
				, ID_BUY_FULL_LIFE_TEXT = 22
				, ID_EARNED_STARS = 23
				, ID_EARNED_STARS_TEXT = 24
				, ID_LEVEL = 25
				, ID_READY = 26
				, ID_GO = 27
				, ID_BUBBLES = 28
				, ID_PAUSE = 29
				, ID_FB_TEXT = 30
				, ID_BOMB = 31
				, ID_BOMB_DETAILS = 32
				, ID_MAGIC = 33
				, ID_MAGIC_DETAILS = 34
				, ID_BALLS = 35
				, ID_EXTRA_MOVES = 36
				, ID_BUY = 37
				, ID_RESTORE = 38
				, ID_COMPLETED = 39
				, ID_SCORE = 40
				, ID_BEST = 41
				, ID_WIN_TEXT = 42
				, ID_FAILED = 43
				, ID_FAIL_TEXT = 44
				, ID_RESUME = 45
				, ID_SHARE_TEXT = 46
				, ID_RATE_TEXT = 47
				, ID_FB_INVITE_TEXT = 48
				, ID_REMOVE_ADS_FOREVER = 49
				, ID_ENABLE_BILLING = 50
				, ID_ENABLE_IAP = 51
				, ID_EXIT_DIALOG = 52
				, ID_ADDED_BALLS = 53
				, ID_ADDED_GOLD = 54
				, ID_YES = 55
				, ID_LOVE = 56
				, ID_NO = 57
				, ID_GET_GOLD = 58
				, ID_GOLD = 59
				, ID_NO_ADS = 60
				, ID_NOTI_MSG_1 = 61
				, ID_NOTI_MSG_2 = 62
				, ID_NOTI_MSG_3 = 63
				, ID_LANGUAGE = 64
				, ID_WELCOME_PACK = 65
				, ID_PREMIUM_PACK = 66
				, ID_WELCOME_PACK_DESC = 67
				, ID_PREMIUM_PACK_DESC = 68
				, ID_NEWAPP_1 = 69
				, ID_NEWAPP_2 = 70
				, ID_ARROW = 71
				, ID_ARROW_DETAILS = 72
				, ID_ARROW_INCREASED = 73
				, ID_UNLOCKED = 74
				, ID_LATER = 75
				, ID_LEVEL_UP_DESCRIPTION = 76
				, ID_LEVEL_UP = 77
				, ID_SALE_FOOTER = 78
				, ID_BUY_BIG = 79
				, ID_SALE_NOTIF_TITLE = 80
				, ID_SALE_NOTIF_DESC = 81
				, ID_ADDED_LIFE = 82
				, ID_ADDED_BOMB = 83
				, ID_ADDED_MAGIC = 84
				, ID_ADDED_ARROW = 85
				, ID_PLAY_MORE = 86
				, ID_SALE = 87
				, ID_OK = 88
				, ID_SHOW = 89
				, ID_FREE_FULL_LIFE = 90
				, ID_GOOD = 91
				, ID_WONDERFUL = 92
				, ID_AWESOME = 93
				, ID_GREAT = 94
				, ID_SUPERB = 95
				, ID_EXCELLENT = 96
				, ID_LOVABLE = 97
				, ID_CUTE = 98
				, ID_MUSIC = 99
				, ID_CONTACT_US = 100
				, ID_RESTORE_COMPLETED = 101
				, ID_RECORD = 102
				, ID_CHRISTMAS_PACK = 103
				, ID_CHRISTMAS_PACK_DESC = 104
				, ID_START = 105
				, ID_STOP = 106
				, ID_RECORDING_ON = 107
				, ID_RECORDING_OFF = 108
				, ID_UPDATE_AVAILABLE_TITLE = 109
				, ID_UPDATE_AVAILABLE_DESC = 110
				, ID_FAKE_REVIEW_TEXT = 111
				, ID_THANK_YOU = 112
				, ID_FOR_REVIEW = 113
				, ID_FOR_SHARING = 114
				, ID_SHARE_VIDEO = 115
				, ID_THEME = 116
				, ID_SMILING = 117
				, ID_SLEEPY = 118
				, ID_SWEET = 119
				, ID_YOUNG = 120
				, ID_PINK = 121
				, ID_MONKEY = 122
				, ID_PRINCESS = 123
				, ID_ROCKSTAR = 124
				, ID_TRAVELLER = 125
				, ID_KING = 126
				, ID_SELECT = 127
				, ID_SELECTED = 128
				, ID_LOCKED = 129
				, ID_KITTY = 130
				, ID_CHARACTER = 131
				, ID_BUBBLE_BIRD = 132
				, ID_REDEEM = 133
				, ID_BABY_BUNNY = 134
				, ID_BABY_SQUIRREL = 135
				, ID_BUNNY = 136
				, ID_ALL_LEVELS_COMPLETED = 137
				, ID_CONTINUE_TITLE = 138
				, ID_CONTINUE_DESCRIPTION = 139
				, ID_COMING_SOON = 140
				, ID_BOO_TEXT = 141
				, ID_BOO_LEVEL_TEXT = 142
				, ID_CHASING_TEXT = 143
				, ID_CHASING_LEVEL_TEXT = 144
				, ID_FB_INVITE_DIALOG = 145
				, ID_FB_INVITE_DIALOG_DESC = 146
				, ID_GIFT = 147
				, ID_LEADER = 148
				, ID_NO_INTERNET = 149
				, ID_HELLO = 150
				, ID_ANDROID_PHOTO_PERMISSION = 151
				, ID_AWARDED = 152
				, ID_LIFE = 153
				, ID_FEEDBACK = 154
				, ID_PIRATE = 155
				, ID_NINJA = 156
				, ID_ZOMBIE = 157
				, ID_SEDUCTIVE = 158
				, ID_CUPID = 159
				, ID_BEE = 160
				, ID_ELEPHANT = 161
				, ID_PIGGY = 162
				, ID_PANDA = 163
				, ID_SHEEP = 164
				, ID_TOUCAN = 165
				, ID_CROW = 166
				, ID_RANDOM = 167
				, ID_NOTI_MSG_4 = 168
				, ID_NOTI_MSG_5 = 169
				, ID_NOTI_MSG_6 = 170
				, ID_ANDROID_EXT_STORAGE_JUSTI_PHOTO = 171
				, ID_PERMISSION_REQUIRED = 172
				, ID_ADDED_PACK = 173
				, ID_HELP = 174
				, ID_THUNDER_BALL = 175
				, ID_BLACK_STONE = 176
				, ID_FROST_BUBBLE = 177
				, ID_STAR_BUBBLE = 178
				, ID_SKELETON_BUBBLE = 179
				, ID_STONE_BUBBLE = 180
				, ID_MUSHROOM = 181
				, ID_NEW_BALL = 182
				, ID_GUEST = 183
				, ID_FB_REQUEST_JUSTIFICATION = 184
				, ID_FB_CANT_CONNECT = 185
				, ID_CONNECT = 186
				, ID_WINNER = 187
				, ID_FB_REQUEST_JUSTI_1 = 188
				, ID_FB_REQUEST_JUSTI_2 = 189
				, ID_FB_REQUEST_JUSTI_3 = 190
				, ID_FB_REQUEST_JUSTI_4 = 191
				, ID_FB_REQUEST_JUSTI_5 = 192
				, ID_SOCIAL_REWARD_FB_INVITE_ERROR = 193
				, ID_SOCIAL_REWARD_FB_POST_ERROR = 194
				, ID_SOCIAL_REWARD_FB_INVITE = 195
				, ID_SOCIAL_REWARD_FB_POST = 196
				, ID_SOCIAL_REWARD_TWITTER_POST = 197
				, ID_SOCIAL_REWARD_VIDEO = 198
				, ID_REWARD = 199
				, ID_EARN_REWARDS = 200
				, ID_FREE = 201
				, ID_INDEPENDENCE_PACK = 202
				, ID_INDEPENDENCE_PACK_DESC = 203
				, ID_WHEEL_TAP_ANYWHERE = 204
				, ID_WHEEL_TAP_LONGER = 205
				, ID_WHEEL_FREE_SPIN = 206
				, ID_MAGIC_WHEEL = 207
				, ID_NOW = 208
				, ID_LUCKY_WHEEL = 209
				, ID_MOST_POPULAR = 210
				, ID_BEST_VALUE = 211
				, ID_MESSAGES = 212
				, ID_SENT_LIFE = 213
				, ID_SENT_GEMS = 214
				, ID_NEED_LIFE = 215
				, ID_NEED_GEMS = 216
				, ID_FB_SEND_LIFE_TITLE = 217
				, ID_FB_SEND_LIFE_DESC = 218
				, ID_FB_SEND_GEMS_TITLE = 219
				, ID_FB_SEND_GEMS_DESC = 220
				, ID_FB_ASK_LIFE_TITLE = 221
				, ID_FB_ASK_LIFE_DESC = 222
				, ID_FB_ASK_GEMS_TITLE = 223
				, ID_FB_ASK_GEMS_DESC = 224
				, ID_ASK_FRIEND = 225
				, ID_ACCEPT_ALL = 226
				, ID_SEND_ALL = 227
				, ID_PLAY_FRIENDS = 228
				, ID_NO_GIFT_MESSAGE = 229
				, ID_WIN = 230
				, ID_VICTORY = 231
				, ID_FANTASTIC = 232
				, ID_LEVEL_COMPLETED = 233
				, ID_NEXT = 234
				, ID_YOU_LOSE = 235
				, ID_BOOSTER_SHOP = 236
				, ID_REFILL_LIFE = 237
				, ID_MOVES = 238
				, ID_SWIPE_ON_VEGGIES = 239
				, ID_NEW_GAME = 240
				, ID_DISCONNECT = 241
				, ID_LOGOUT = 242
				, ID_FB_LOGOUT_WARNING = 243
				, ID_PARROT = 244
				, ID_BOOST_NOT_APPLICABLE = 245
				, ID_PEEK = 246
				, ID_THREE_BUBBLE = 247
				, ID_STARFALL = 248
				, ID_PEEK_DESCRIPTION = 249
				, ID_THREE_BUBBLE_DETAILS = 250
				, ID_STARFALL_DESCRIPTION = 251
				, ID_THREE_BUBBLE_AWARDED = 252
				, ID_PEEK_AWARDED = 253
				, ID_DRAGON_PUMPKIN_BIRD = 254
				, ID_WITCH = 255
				, ID_GHOST = 256
				, ID_DRAGONGREEN = 257
				, ID_BOSS = 258
				, ID_DRAGON_BIRD = 259
				, ID_MEET_BOSS = 260
				, ID_DRAGON = 261
				, ID_BOOST_MAGIC_WASTE = 262
				, ID_BOOST_BOMB_WASTE = 263
				, ID_BOOST_ARROW_WASTE = 264
				, ID_BOOST_PEEK_WASTE = 265
				, ID_BOOST_THREE_BALL_WASTE = 266
				, ID_MEET_AT_LEVEL = 267
				, ID_HOW_TO_PLAY = 268
				, ID_HOW_TO_PLAY_HELP_1 = 269
				, ID_HOW_TO_PLAY_HELP_2 = 270
				, ID_DRAGON_LEVEL_HELP = 271
				, ID_NEW_DRAGON = 272
				, ID_NOTI_MSG_7 = 273
				, ID_NOTI_MSG_8 = 274
				, ID_ADDED_PEEK = 275
				, ID_ADDED_THREE_BUBBLE = 276
				, ID_ADDED_SPIN = 277
				, ID_SMILEY_BUBBLE = 278
				, ID_QUEST = 279
				, ID_QUEST_POP_YELLOW_BUBBLE = 280
				, ID_QUEST_POP_PINK_BUBBLE = 281
				, ID_QUEST_POP_GREEN_BUBBLE = 282
				, ID_RESCUE = 283
				, ID_USE = 284
				, ID_BOOST = 285
				, ID_KILL = 286
				, ID_COLLECT = 287
				, ID_STARS = 288
				, ID_ENDING_IN = 289
				, ID_NEXT_IN = 290
				, ID_PURCHASE_FAILED = 291
				, ID_NO_CHARGE = 292
				, ID_RESCUE_BIRDS = 293
				, ID_ANDROID_EXT_STORAGE_JUSTI_CACHE = 294
				, ID_ANDROID_EXT_STORAGE_JUSTI_INTERNET = 295
				, ID_DOUBLE_SCORE = 296
				, ID_DOUBLE_SCORE_DETAILS = 297
				, ID_BOOST_DOUBLE_SCORE_WASTE = 298
				, ID_NO_BACKUP_FB_CONNECT = 299
				, ID_BACKUP_PROGRESS = 300
				, ID_LIFE_FULL = 301
				, ID_LIFE_FULL_NOTIFICATION = 302
				, ID_NOTIFY = 303
				, ID_DRAGONBABYWITCH = 304
				, ID_DRAGONWITCH = 305
				, ID_DAYS = 306
				, ID_HOURS = 307
				, ID_INFINITE_LIFE = 308
				, ID_INFINITE_LIFE_NOTIF_TITLE = 309
				, ID_INFINITE_LIFE_NOTIF_DESC = 310
				, ID_ADD = 311
				, ID_HOT = 312
				, ID_TREASURE = 313
				, ID_NEXT_GIFT_IN = 314
				, ID_BUBBLIFIC = 315
				, ID_GENIUS = 316
				, ID_SUPERHERO = 317
				, ID_SHARE_FOOTER_1 = 318
				, ID_SHARE_FOOTER_2 = 319
				, ID_HOW_TO_PLAY_HELP_3 = 320
				, ID_HOW_TO_PLAY_HELP_4 = 321
				, ID_TRY_ME = 322
				, ID_TAP_TO_SWAP = 323
				, ID_CHARACTER_KID = 324
				, ID_CHARACTER_VENDOR = 325
				, ID_CHARACTER_SHOPKEEPER = 326
				, ID_CHARACTER_WAITRESS = 327
				, ID_CHARACTER_CANDYMAKER = 328
				, ID_CHARACTER_CHEF = 329
				, ID_MOBBY = 330
				, ID_GENIE = 331
				, ID_BIRDY_BLUE = 332
				, ID_BIRDY_BLUE_DRAWING = 333
				, ID_BIRDY_RED = 334
				, ID_BIRDY_YELLOW = 335
				, ID_BIRDY_GREEN = 336
				, ID_DRAGONVIOLET = 337
				, ID_DRAGONRED = 338
				, ID_PANTHER = 339
				, ID_BIRDY_BLUE_ANI = 340
				, ID_BIRDY_BLUE_DRAWING_ANI = 341
				, ID_BIRDY_RED_ANI = 342
				, ID_BIRDY_YELLOW_ANI = 343
				, ID_BIRDY_GREEN_ANI = 344
				, ID_NEWAPP_3 = 345
				, ID_HOW_TO_PLAY_BABY_BIRDS_FLY_1 = 346
				, ID_HOW_TO_PLAY_BABY_BIRDS_FLY_2 = 347
				, ID_HOW_TO_PLAY_ANIMAL_1 = 348
				, ID_HOW_TO_PLAY_ANIMAL_2 = 349
				, ID_HOW_TO_PLAY_ANIMAL_BIRD_1 = 350
				, ID_HOW_TO_PLAY_ANIMAL_BIRD_2 = 351
				, ID_HOW_TO_PLAY_DRAGON_1 = 352
				, ID_HOW_TO_PLAY_DRAGON_2 = 353
				, ID_LEVEL_QUIT_DESC = 354
				, ID_LEVEL_QUIT_TITLE = 355
				, ID_CONTINUE = 356
				, ID_COLLECT_GIFT = 357
				, ID_QUEST_HELP_DESC = 358
				, ID_SPY = 359
				, ID_ENABLE_ADS_TITLE = 360
				, ID_ENABLE_ADS_DESCRIPTION = 361
				, ID_RESTART = 362
				, ID_EXIT = 363
				, ID_FULL_LIFE_SET = 364
				, ID_5_LIFES = 365
				, ID_SPIN_NOW = 366
				, ID_OUT_OF_LIVES = 367
				, ID_LIVES = 368
				, ID_JACKPOT = 369
				, ID_HIGH_SCORE = 370
				, ID_TIME_TO_FULL = 371
				, ID_SWAP_HEADER = 372
				, ID_GOAL = 373
				, ID_WELCOME_PACK_LIVES = 374
				, ID_WELCOME_PACK_BOOSTERS = 375
				, ID_WELCOME_PACK_INFINITE_DESC = 376
				, ID_GET = 377
				, ID_RATE_US_TITLE = 378
				, ID_CHOOSE_BOOSTER = 379
				, ID_UNLOCK_TEXT = 380
				, ID_BOOSTER_TITLE = 381
				, ID_QUEST_WIN = 382
				, ID_REMOVE_ADS_PACK = 383
				, ID_REMOVE_ADS_STORE = 384
				, ID_REMOVE_ADS = 385
				, ID_WELCOME_PACK_INFINITE_DESC_1 = 386
				, ID_SPECIAL_DEAL = 387
				, ID_RESCUE_PINK = 388
				, ID_RESCUE_GREEN = 389
				, ID_RESCUE_PURPLE = 390
				, ID_RESCUE_BLUE = 391
				, ID_RESCUE_RED = 392
				, ID_RESCUE_YELLOW = 393
				, ID_RESCUE_ATTACK_ONE = 394
				, ID_RESCUE_ATTACK_TWO = 395
				, ID_REWARD_VIDEO = 396
				, ID_REWARD_VIDEO_DESCRIPTION = 397
				, ID_REWARD_VIDEO_NOTIFICATION = 398
				, ID_FREE_GIFT = 399
				, ID_SALE_NOTIF_DESC_1 = 400
				, ID_SALE_NOTIF_DESC_2 = 401
				, ID_BONUS = 402
				, ID_FREE_GIFT_TITLE = 403
				, ID_PLUS_BALLS = 404
				, ID_PLUS_BALLS_DETAILS = 405
				, ID_PLUS_BALLS_WASTE = 406
				, ID_FIREBALL = 407
				, ID_FIREBALL_DETAILS = 408
				, ID_FIREBALL_WASTE = 409
				, ID_SNAKE = 410
				, ID_SNAKE_DETAILS = 411
				, ID_SNAKE_WASTE = 412
				, ID_PLUS_BALLS_AWARDED = 413
				, ID_ADDED_SNAKE = 414
				, ID_ADDED_FIREBALL = 415
				, ID_ADDED_PLUS_BALLS = 416
				, ID_COLLECT_SPINWHEEL = 417
				, ID_FBCONNECT_COIN = 418
				, ID_FBCONNECT_LIFE = 419
				, ID_FBCONNECT_BACKUP = 420
				, ID_FBCONNECT_FRIENDS = 421
				, ID_FBCONNECT_POST = 422
				, ID_GRANT = 423
				, ID_SHARE_TEXT_ONLY = 424
				, ID_DENY = 425
				, ID_ANDROID_EXT_STORAGE_JUSTI_PHOTO_DETAILED = 426
				, ID_GRANT_PHOTO_ACCESS = 427
				, ID_SHARE_WITHOUT_PHOTO = 428
				, ID_IMPROVE_GAME_PERFORMANCE = 429
				, ID_SPIN_WHEEL_READY = 430
				, ID_SPIN_WHEEL_NOTIFICATION = 431
				, ID_ANDROID_EXT_STORAGE_JUSTI_PHOTO_DETAILED_DECLINED_FOREVER = 432
				, ID_OPEN_APP_SETTING = 433
				, ID_SHARE_TEXT_1 = 434
				, ID_SHARE_TEXT_2 = 435
				, ID_SHARE_TEXT_3 = 436
				, ID_SHARE_TEXT_4 = 437
				, ID_SHARE_TEXT_5 = 438
				, ID_SHARE_TEXT_6 = 439
				, ID_SHARE_TEXT_7 = 440
				, ID_SHARE_TEXT_8 = 441
				, ID_SHARE_TEXT_9 = 442
				, ID_SHARE_TEXT_10 = 443
				, ID_SHARE_TEXT_11 = 444
				, ID_SHARE_TEXT_12 = 445
				, ID_SHARE_TEXT_13 = 446
				, ID_SHARE_TEXT_14 = 447
				, ID_SHARE_TEXT_15 = 448
				, ID_RATE_TEXT_1 = 449
				, ID_RATE_TEXT_2 = 450
				, ID_RATE_TEXT_3 = 451
				, ID_RATE_TEXT_4 = 452
				, ID_RATE_TEXT_5 = 453
				, ID_RATE_TEXT_6 = 454
				, ID_RATE_TEXT_7 = 455
				, ID_INVITE_FRIENDS_TEXT_1 = 456
				, ID_INVITE_FRIENDS_TEXT_2 = 457
				, ID_INVITE_FRIENDS_TEXT_3 = 458
				, ID_INVITE_FRIENDS_TEXT_4 = 459
				, ID_INVITE_FRIENDS_TEXT_5 = 460
				, ID_INVITE_FRIENDS_TEXT_6 = 461
				, ID_INVITE_FRIENDS_TEXT_7 = 462
				, ID_NOTI_MSG_9 = 463
				, ID_NOTI_MSG_10 = 464
				, ID_SHARE_WITHOUT_PHOTO_ALWAYS = 465
				, ID_FACEBOOK_CONNECT = 466
				, ID_RESTART_LEVEL_TITLE = 467
				, ID_RESTART_LEVEL_DESC = 468
				, ID_UPDATE_NOW = 469
				, ID_UPDATE_LATER = 470
				, ID_WELCOME_PACK_RED = 471
				, ID_WELCOME_PACK_BLUE = 472
				, ID_ANDROID_EXT_STORAGE_NEVER_ASK = 473
				, ID_ANDROID_EXT_STORAGE_RE_REQUEST = 474
				, ID_SETTING_GRANT = 475
				, ID_NET_GLOB_INSTA_LOGIN_LAT_INF_1_BUTT_NO = 476
		}	
	}
}
