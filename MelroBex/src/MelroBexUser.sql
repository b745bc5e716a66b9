-- MelroBexUser.dll, the user database (SqliteDContextServiceUser). Build it on a new file:
--   sqlite3 MelroBexUser.dll < MelroBexUser.sql
-- Schema: Database.GenerateCreateScript() of SqliteDContextServiceUser. Seed: the settings the
-- app reads at start and the bundled text editions; every other table starts empty.

BEGIN;

CREATE TABLE "books_indexs" (
    "id" INTEGER NOT NULL,
    "books_id" INTEGER NOT NULL,
    "title" TEXT NULL,
    "page_id" INTEGER NOT NULL,
    "page" INTEGER NOT NULL,
    "parent" INTEGER NOT NULL,
    "title_level" INTEGER NOT NULL,
    "Part_Name" TEXT NULL,
    "Sort_Order" TEXT NULL,
    CONSTRAINT "PK_books_indexs" PRIMARY KEY ("id", "books_id")
);


CREATE TABLE "books_pages" (
    "Id" INTEGER NOT NULL,
    "Books_Id" INTEGER NOT NULL,
    "part_name" TEXT NULL,
    "Page" INTEGER NOT NULL,
    "Content" TEXT NULL,
    "Content_Html" TEXT NULL,
    "surah_id" INTEGER NULL,
    "ayah_from_id" INTEGER NULL,
    "ayah_to_id" INTEGER NULL,
    "is_range" TEXT NULL,
    "IsBookMark" INTEGER NOT NULL,
    CONSTRAINT "PK_books_pages" PRIMARY KEY ("Id", "Books_Id")
);


CREATE TABLE "books_parts" (
    "Id" INTEGER NOT NULL,
    "Book_Id" INTEGER NOT NULL,
    "Name" nvarchar (500) NULL,
    "Page_Id" INTEGER NOT NULL,
    "Pdf_Url" VARCHAR (500) NULL,
    "creator" TEXT NULL,
    "is_encrypted" INTEGER NOT NULL,
    "author" TEXT NULL,
    "is_optimized" INTEGER NOT NULL,
    "title" TEXT NULL,
    "javascript" INTEGER NOT NULL,
    "pages" INTEGER NOT NULL,
    "page" INTEGER NOT NULL,
    "form" INTEGER NOT NULL,
    "size" INTEGER NOT NULL,
    "producer" TEXT NULL,
    CONSTRAINT "PK_books_parts" PRIMARY KEY ("Id", "Book_Id")
);


CREATE TABLE "highlights" (
    "id" INTEGER NOT NULL CONSTRAINT "PK_highlights" PRIMARY KEY AUTOINCREMENT,
    "hX1" TEXT NOT NULL,
    "hY1" TEXT NOT NULL,
    "hX2" TEXT NOT NULL,
    "hY2" TEXT NOT NULL,
    "page_id" INTEGER NOT NULL,
    "type" INTEGER NOT NULL,
    "aya_id" INTEGER NOT NULL,
    "sura_id" INTEGER NOT NULL,
    "page_width" TEXT NOT NULL,
    "moshaf_id" INTEGER NOT NULL
);


CREATE TABLE "markerRectangles" (
    "id" INTEGER NOT NULL CONSTRAINT "PK_markerRectangles" PRIMARY KEY AUTOINCREMENT,
    "markX1" TEXT NOT NULL,
    "markY1" TEXT NOT NULL,
    "markX2" TEXT NOT NULL,
    "markY2" TEXT NOT NULL,
    "page_width" TEXT NOT NULL,
    "page_id" INTEGER NOT NULL,
    "type" INTEGER NOT NULL,
    "aya_id" INTEGER NOT NULL,
    "sura_id" INTEGER NOT NULL,
    "moshaf_id" INTEGER NOT NULL
);


CREATE TABLE "masahef_download" (
    "masahef_id" INTEGER NOT NULL CONSTRAINT "PK_masahef_download" PRIMARY KEY AUTOINCREMENT,
    "rewaya_id" INTEGER NULL,
    "short_name" TEXT NULL
);


CREATE TABLE "Settings" (
    "setting_id" INTEGER NOT NULL CONSTRAINT "PK_Settings" PRIMARY KEY AUTOINCREMENT,
    "setting_name" TEXT NULL,
    "setting_value" TEXT NULL,
    "type" TEXT NULL
);


CREATE TABLE "User_BookMarks" (
    "Id" INTEGER NOT NULL CONSTRAINT "PK_User_BookMarks" PRIMARY KEY AUTOINCREMENT,
    "Book_Id" INTEGER NOT NULL,
    "Book_Page_Id" INTEGER NOT NULL,
    "Index_Paragraph" INTEGER NOT NULL,
    "Start_Position" INTEGER NOT NULL,
    "Page_Number" TEXT NULL,
    "Select_Words" TEXT NULL
);


CREATE TABLE "User_Books_Settings" (
    "id" INTEGER NOT NULL CONSTRAINT "PK_User_Books_Settings" PRIMARY KEY AUTOINCREMENT,
    "user_setting_id" TEXT NULL,
    "user_setting_name" TEXT NULL,
    "user_setting_type" TEXT NULL
);


CREATE TABLE "user_comments" (
    "user_comments_id" INTEGER NOT NULL CONSTRAINT "PK_user_comments" PRIMARY KEY AUTOINCREMENT,
    "book_id" INTEGER NULL,
    "book_page_id" INTEGER NULL,
    "page_number" TEXT NULL,
    "part_number" INTEGER NOT NULL,
    "select_words" TEXT NULL,
    "comment" TEXT NULL,
    "comment_sura_id" INTEGER NOT NULL,
    "comment_ayah_id" INTEGER NOT NULL,
    "comment_mushaf_id" INTEGER NOT NULL,
    "rawaya_id" INTEGER NOT NULL,
    "book_type" INTEGER NOT NULL,
    "index_paragraph" INTEGER NOT NULL
);


CREATE TABLE "user_fasil" (
    "Id" INTEGER NOT NULL CONSTRAINT "PK_user_fasil" PRIMARY KEY AUTOINCREMENT,
    "mashaf_id" INTEGER NOT NULL,
    "page_id" INTEGER NOT NULL,
    "surah_id" INTEGER NOT NULL,
    "ayah_number" INTEGER NOT NULL
);


CREATE TABLE "user_favorites" (
    "Id" INTEGER NOT NULL CONSTRAINT "PK_user_favorites" PRIMARY KEY AUTOINCREMENT,
    "favorite_sura_id" INTEGER NOT NULL,
    "favorite_ayah_id" INTEGER NOT NULL,
    "favorite_page_id" INTEGER NOT NULL,
    "favorite_mushaf_id" INTEGER NOT NULL,
    "Rawaya_id" INTEGER NOT NULL
);


CREATE TABLE "user_info" (
    "user_info_id" INTEGER NOT NULL CONSTRAINT "PK_user_info" PRIMARY KEY AUTOINCREMENT,
    "First_Name" TEXT NULL,
    "Last_Name" TEXT NULL,
    "Email" TEXT NULL,
    "Mobile" TEXT NULL
);


CREATE TABLE "user_notes" (
    "Id" INTEGER NOT NULL CONSTRAINT "PK_user_notes" PRIMARY KEY AUTOINCREMENT,
    "notes_sura_id" INTEGER NOT NULL,
    "notes_ayah_id" INTEGER NOT NULL,
    "notes_page_id" INTEGER NOT NULL,
    "notes_mushaf_id" INTEGER NOT NULL,
    "Rawaya_id" INTEGER NOT NULL,
    "book_id" INTEGER NOT NULL,
    "IsInMushaf" INTEGER NOT NULL,
    "notes_text" TEXT NULL
);


CREATE TABLE "user_saves" (
    "Id" INTEGER NOT NULL CONSTRAINT "PK_user_saves" PRIMARY KEY AUTOINCREMENT,
    "save_sura_id" INTEGER NOT NULL,
    "save_ayah_id" INTEGER NOT NULL,
    "save_page_id" INTEGER NOT NULL,
    "save_mushaf_id" INTEGER NOT NULL,
    "Rawaya_id" INTEGER NOT NULL,
    "save_record_name" TEXT NULL,
    "save_record_url" TEXT NULL
);


CREATE TABLE "user_search_text" (
    "user_search_text_id" INTEGER NOT NULL CONSTRAINT "PK_user_search_text" PRIMARY KEY AUTOINCREMENT,
    "text" TEXT NULL,
    "type" TEXT NULL
);


CREATE TABLE "user_text_colors" (
    "user_text_colors_id" INTEGER NOT NULL CONSTRAINT "PK_user_text_colors" PRIMARY KEY AUTOINCREMENT,
    "book_id" INTEGER NOT NULL,
    "page_id" INTEGER NOT NULL,
    "sura_id" INTEGER NOT NULL,
    "ayah_number" INTEGER NOT NULL,
    "index_paragraph" INTEGER NULL,
    "color" TEXT NULL,
    "select_words" TEXT NULL
);


CREATE INDEX "IX_books_parts_Book_Id" ON "books_parts" ("Book_Id");

INSERT INTO "Settings" ("setting_id", "setting_name", "setting_value", "type") VALUES
(1, 'LangName', 'ar', '1'),
(2, 'IsDark', 'False', NULL),
(3, 'ThemeName', 'mekkahcolor', NULL),
(4, 'defultMoshafIDPageID', '1', '1'),
(5, 'defultReciterIDRawyaId', '1', '10'),
(6, 'UpdatedDateBooksTafseer', '2024-01-01 00:00:00', NULL),
(7, 'UpdatedDateBooksTarjama', '2024-01-01 00:00:00', NULL),
(8, 'UpdatedDateBooksAloum', '2024-01-01 00:00:00', NULL),
(9, 'IsAutoUpdateInfo', '1', NULL);

-- FontService.GetFont and FontSectionUC read six font rows per active language (type font_<LangName>).
INSERT INTO "Settings" ("setting_name", "setting_value", "type") VALUES
('FontTextPage', 'Traditional Arabic', 'font_ar'),
('FontSizeTextPage', '18', 'font_ar'),
('FontComment', 'Dubai', 'font_ar'),
('FontSizeComment', '14', 'font_ar'),
('FontGeneral', 'Dubai', 'font_ar'),
('FontSizeGeneral', '14', 'font_ar'),
('FontTextPage', 'Traditional Arabic', 'font_en'),
('FontSizeTextPage', '18', 'font_en'),
('FontComment', 'Dubai', 'font_en'),
('FontSizeComment', '14', 'font_en'),
('FontGeneral', 'Dubai', 'font_en'),
('FontSizeGeneral', '14', 'font_en');

INSERT INTO "masahef_download" ("masahef_id", "rewaya_id", "short_name") VALUES
(1, 10, 'oldMadinaV1Text'),
(2, 10, 'newMadinaV2Text'),
(3, 10, 'newMadinaV3Text'),
(4, 2, 'warshMadinaText');

COMMIT;
