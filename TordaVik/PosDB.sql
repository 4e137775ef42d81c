-- PosDB.db: the tables, views and first rows that the TordaVik library and the till use.
-- Plain SQLite, run as one script (sqlite3 PosDB.db < PosDB.sql, or one ExecuteNonQuery).
-- Dates are stored as text "yyyy-MM-dd HH:mm:ss" and compared as text, so date columns are TEXT.
-- Flags are BOOLEAN (stored 0/1). Odd names the code uses are kept (zp_tbale, emial, datatime).

BEGIN TRANSACTION;

-- 员工 (staff). ind is the key every yg_id points to; id is the bill sequence of the day, datatime its day.
CREATE TABLE LSH_Table (
    ind      INTEGER PRIMARY KEY AUTOINCREMENT,
    ygh      TEXT,
    ygmc     TEXT,
    ygkl     TEXT,
    id       INTEGER NOT NULL DEFAULT 1,
    datatime TEXT,
    zt       BOOLEAN DEFAULT 0,
    qx       INTEGER NOT NULL DEFAULT 0
);

-- 商品大类 and 系列
CREATE TABLE SPDL_Table (
    id   INTEGER PRIMARY KEY AUTOINCREMENT,
    dlmc TEXT,
    loc  INTEGER DEFAULT 0
);
CREATE TABLE spxl_Table (
    id    INTEGER PRIMARY KEY AUTOINCREMENT,
    dl_id INTEGER REFERENCES SPDL_Table(id) ON DELETE CASCADE,
    xlmc  TEXT
);

-- 商品资料. spjg_id points at the current SPJG_Table row; pjjj is an old stored cost kept for SPRKClass.
CREATE TABLE SPZL_Table (
    id       INTEGER PRIMARY KEY AUTOINCREMENT,
    spmc     TEXT,
    sptm     TEXT,
    sphh     TEXT,
    spgg     TEXT,
    spdw     TEXT,
    spdl_id  INTEGER DEFAULT 0,
    spjg_id  INTEGER DEFAULT 0,
    DJTime   TEXT,
    xl_id    INTEGER NOT NULL DEFAULT 0,
    spkh     TEXT,
    sppp     TEXT,
    jj       TEXT,
    jy       BOOLEAN NOT NULL DEFAULT 0,
    jytime   TEXT,
    spsize   TEXT,
    sm       TEXT,
    abcl     BOOLEAN NOT NULL DEFAULT 0,
    kcxx     REAL DEFAULT 0,
    bztxtime INTEGER DEFAULT 0,
    pjjj     REAL DEFAULT 0
);

-- 商品价格 (history kept; tj=1 rows are updated in place)
CREATE TABLE SPJG_Table (
    id      INTEGER PRIMARY KEY AUTOINCREMENT,
    SPLSJ   REAL DEFAULT 0,
    HYJ     REAL DEFAULT 0,
    SPDQZKJ REAL DEFAULT 0,
    SPZDLSJ REAL DEFAULT 0,
    SPJGRQ  TEXT,
    SPZPSM  TEXT,
    jf      BOOLEAN DEFAULT 0,
    spzl_id INTEGER,
    tj      BOOLEAN DEFAULT 0
);

-- 简拼码 (pinyin initials), one row per product; only these three columns.
CREATE TABLE SPZLToGHS (
    id      INTEGER PRIMARY KEY AUTOINCREMENT,
    sm      TEXT,
    spzl_id INTEGER
);

-- extra barcodes of a product, and the standard barcode list
CREATE TABLE YPDM_Table (
    id      INTEGER PRIMARY KEY AUTOINCREMENT,
    tm      TEXT,
    spzl_id INTEGER
);
CREATE TABLE BZSPTM_Table (
    id   INTEGER PRIMARY KEY AUTOINCREMENT,
    spmc TEXT,
    sptm TEXT,
    jg   REAL
);

-- 会员等级 and 会员
CREATE TABLE HYDL_Table (
    id   INTEGER PRIMARY KEY AUTOINCREMENT,
    dlmc TEXT,
    zk   REAL DEFAULT 1
);
CREATE TABLE HY_Table (
    id        INTEGER PRIMARY KEY AUTOINCREMENT,
    HYKH      TEXT,
    StartTime TEXT,
    ZT        BOOLEAN NOT NULL DEFAULT 1,
    Phone     TEXT,
    address   TEXT,
    name      TEXT,
    SR        TEXT,
    SM        TEXT,
    ZJF       INTEGER NOT NULL DEFAULT 0,
    YDHJF     INTEGER NOT NULL DEFAULT 0,
    XFCS      INTEGER NOT NULL DEFAULT 0,
    ZK        REAL NOT NULL DEFAULT 1,
    KDL       INTEGER NOT NULL DEFAULT 0,
    yg_id     INTEGER DEFAULT 0
);

-- 营业员 (salespeople)
CREATE TABLE XSY_Table (
    id   INTEGER PRIMARY KEY AUTOINCREMENT,
    mc   TEXT,
    xsgh TEXT,
    sm   TEXT,
    kl   TEXT,
    img  INTEGER DEFAULT 0
);

-- 销售小票 (bill headers)
CREATE TABLE SPQTXS_Table (
    id      INTEGER PRIMARY KEY AUTOINCREMENT,
    QTLSH   TEXT,
    yg_id   INTEGER,
    HY_id   INTEGER DEFAULT 0,
    thdh_id INTEGER DEFAULT 0,
    ss      REAL DEFAULT 0,
    xjje    REAL DEFAULT 0,
    ylje    REAL DEFAULT 0,
    kfje    REAL DEFAULT 0,
    sm      TEXT,
    Time    TEXT,
    ys      REAL DEFAULT 0,
    dj      REAL DEFAULT 0,
    zp      REAL DEFAULT 0,
    tg_id   INTEGER DEFAULT 0
);

-- one row per bill that has a salesperson
CREATE TABLE XSYXS_Table (
    id        INTEGER PRIMARY KEY AUTOINCREMENT,
    spqtxs_id INTEGER REFERENCES SPQTXS_Table(id) ON DELETE CASCADE,
    xstime    TEXT,
    xsy_id    INTEGER,
    xsygh     TEXT,
    ss        REAL DEFAULT 0
);

-- 供货商, 入库单, 付款单 and their payment lines (back office)
CREATE TABLE GHS_Table (
    id    INTEGER PRIMARY KEY AUTOINCREMENT,
    GHS   TEXT,
    lxr   TEXT,
    phone TEXT,
    addre TEXT,
    zh    TEXT,
    emial TEXT,
    sm    TEXT
);
CREATE TABLE rkd_table (
    id     INTEGER PRIMARY KEY AUTOINCREMENT,
    rkdh   TEXT,
    rktime TEXT,
    yg_id  INTEGER,
    ghs_id INTEGER,
    ghsmc  TEXT,
    sm     TEXT
);
CREATE TABLE FKD_Table (
    id     INTEGER PRIMARY KEY AUTOINCREMENT,
    fkdh   TEXT,
    FKTime TEXT,
    yg_id  INTEGER,
    ghs_id INTEGER,
    ghsmc  TEXT,
    sm     TEXT
);
CREATE TABLE rkfkmx_table (
    id       INTEGER PRIMARY KEY AUTOINCREMENT,
    rkdtb_id INTEGER REFERENCES rkd_table(id) ON DELETE CASCADE,
    fktime   TEXT,
    yg_id    INTEGER,
    yfk      REAL DEFAULT 0,
    mck      REAL DEFAULT 0,
    sm       TEXT,
    fkd_id   INTEGER
);
-- fkd_id is 0 for a payment made without a slip, so it is no foreign key; a deleted slip takes its lines here.
CREATE TRIGGER FKD_Table_delete AFTER DELETE ON FKD_Table BEGIN DELETE FROM rkfkmx_table WHERE fkd_id = old.id; END;

-- 商品出入库 (stock ledger), one row per movement. id must stay the first column (SPRKClass reads Rows[i][0]).
-- SPSL and SPJE are signed (outgoing negative).
CREATE TABLE spck_table (
    id         INTEGER PRIMARY KEY AUTOINCREMENT,
    spmc       TEXT,
    sptm       TEXT,
    sphh       TEXT,
    spdw       TEXT,
    spgg       TEXT,
    rkdh       TEXT,
    CKDateTime TEXT,
    spzl_id    INTEGER,
    spdl_id    INTEGER DEFAULT 0,
    bztime     TEXT,
    CKYY       INTEGER NOT NULL,
    SPLSJ      REAL DEFAULT 0,
    cbjhj      REAL DEFAULT 0,
    SPSL       REAL DEFAULT 0,
    SPJE       REAL DEFAULT 0,
    GHS_id     INTEGER DEFAULT 0,
    YGH_id     INTEGER DEFAULT 0,
    rkysw      BOOLEAN DEFAULT 0,
    sm         TEXT,
    spqtls_id  INTEGER REFERENCES SPQTXS_Table(id) ON DELETE CASCADE,
    xsje       REAL DEFAULT 0,
    xscb       REAL DEFAULT 0,
    rkd_id     INTEGER REFERENCES rkd_table(id) ON DELETE CASCADE,
    sctime     TEXT,
    xl_id      INTEGER DEFAULT 0,
    spkh       TEXT,
    spsize     TEXT
);

-- held bills; its declared types are the column types of the live bill
CREATE TABLE QTLS_Table (
    id         INTEGER PRIMARY KEY AUTOINCREMENT,
    spmc       TEXT,
    sptm       TEXT,
    spkh       TEXT,
    sphh       TEXT,
    spsize     TEXT,
    spdw       TEXT,
    spgg       TEXT,
    rkdh       TEXT,
    CKDateTime TEXT,
    spzl_id    INTEGER,
    spdl_id    INTEGER,
    spjg_id    INTEGER,
    tj         BOOLEAN DEFAULT 0,
    SPLSJ      REAL DEFAULT 0,
    jf         REAL DEFAULT 0,
    kyjf       BOOLEAN DEFAULT 0,
    kc         REAL DEFAULT 0,
    xl_id      INTEGER DEFAULT 0,
    cbjhj      REAL DEFAULT 0,
    SPSL       REAL DEFAULT 0,
    xsje       REAL DEFAULT 0,
    SPJE       REAL DEFAULT 0,
    hy_id      INTEGER DEFAULT 0,
    YGH_id     INTEGER DEFAULT 0,
    sm         TEXT,
    xscb       REAL DEFAULT 0,
    zdlsj      REAL DEFAULT 0,
    zk         REAL DEFAULT 100,
    zp_id      INTEGER DEFAULT 0,
    abcl       BOOLEAN DEFAULT 0
);

-- 会员充值/扣费 (stored-value ledger)
CREATE TABLE QTKF_Table (
    id     INTEGER PRIMARY KEY AUTOINCREMENT,
    czje   REAL DEFAULT 0,
    lsdh   TEXT,
    czyy   INTEGER,
    ygh_id INTEGER DEFAULT 0,
    hy_id  INTEGER,
    CZTime TEXT
);

-- 挂账单, its payment lines and 收款单 (credit sales)
CREATE TABLE tg_table (
    id      INTEGER PRIMARY KEY AUTOINCREMENT,
    spqt_id INTEGER REFERENCES SPQTXS_Table(id) ON DELETE CASCADE,
    lsdh    TEXT,
    yg_id   INTEGER,
    khmc    TEXT,
    kh_id   INTEGER,
    ss      REAL DEFAULT 0,
    ms      REAL DEFAULT 0,
    cldate  TEXT,
    sm      TEXT
);
CREATE TABLE SKD_Table (
    id     INTEGER PRIMARY KEY AUTOINCREMENT,
    SKDH   TEXT,
    KHMC   TEXT,
    SKTime TEXT,
    yg_id  INTEGER,
    SM     TEXT
);
CREATE TABLE tgmx_Table (
    id     INTEGER PRIMARY KEY AUTOINCREMENT,
    tg_id  INTEGER REFERENCES tg_table(id) ON DELETE CASCADE,
    yfk    REAL DEFAULT 0,
    yg_id  INTEGER,
    mck    REAL DEFAULT 0,
    sm     TEXT,
    fktime TEXT,
    skd_id INTEGER
);

-- 订货计划 and 盘点
CREATE TABLE SPDHJH_Table (
    id      INTEGER PRIMARY KEY AUTOINCREMENT,
    spzl_id INTEGER,
    ghs_id  INTEGER,
    jhj     REAL DEFAULT 0,
    spsl    REAL DEFAULT 0,
    gxtime  TEXT,
    sm      TEXT
);
CREATE TABLE PD_Table (
    id      INTEGER PRIMARY KEY AUTOINCREMENT,
    spzl_id INTEGER,
    sptm    TEXT,
    spmc    TEXT,
    spdw    TEXT,
    kc      REAL DEFAULT 0,
    pdsl    REAL DEFAULT 0,
    pfsl    REAL DEFAULT 0,
    sj      TEXT,
    gx      BOOLEAN DEFAULT 0,
    sphh    TEXT,
    spkh    TEXT,
    spgg    TEXT,
    spsize  TEXT
);

-- 赠品 (gifts); the table name is spelled this way in the code
CREATE TABLE zp_tbale (
    id      INTEGER PRIMARY KEY AUTOINCREMENT,
    zptime  TEXT,
    SM      TEXT,
    spzl_id INTEGER,
    yssl    REAL NOT NULL DEFAULT 0,
    jf      INTEGER NOT NULL DEFAULT 0
);

-- SMS contacts, colours, sizes, brands, seasons
CREATE TABLE DX_TB (
    id    INTEGER PRIMARY KEY AUTOINCREMENT,
    mc    TEXT,
    kh    TEXT,
    phone TEXT
);
CREATE TABLE Color_table (
    id    INTEGER PRIMARY KEY AUTOINCREMENT,
    color TEXT,
    BM    TEXT
);
CREATE TABLE Size_Table (
    id   INTEGER PRIMARY KEY AUTOINCREMENT,
    size TEXT,
    BM   TEXT
);
CREATE TABLE pp_Table (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    pp TEXT
);
CREATE TABLE jj_Table (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    jj TEXT
);

-- handheld orders, goods received and stocktake lines
CREATE TABLE DD_tb (
    id     INTEGER PRIMARY KEY AUTOINCREMENT,
    _id    INTEGER,
    ddh    TEXT,
    ddtime TEXT,
    xsy_id INTEGER DEFAULT 0,
    stat   INTEGER NOT NULL DEFAULT 0,
    sm     TEXT,
    lsdh   TEXT
);
CREATE TABLE DDmx_tb (
    id          INTEGER PRIMARY KEY AUTOINCREMENT,
    _id         INTEGER,
    spzl_id     INTEGER,
    dd_id       INTEGER,
    mastddtb_id INTEGER,
    mc          TEXT,
    kh          TEXT,
    spgg        TEXT,
    spsize      TEXT,
    lsj         REAL DEFAULT 0,
    sl          REAL DEFAULT 0,
    je          REAL DEFAULT 0
);
CREATE TABLE Androidrkd_tb (
    id      INTEGER PRIMARY KEY AUTOINCREMENT,
    spzl_id INTEGER,
    spmc    TEXT,
    spkh    TEXT,
    spgg    TEXT,
    spsize  TEXT,
    sl      REAL DEFAULT 0,
    jj      REAL DEFAULT 0,
    xsy_id  INTEGER,
    time    TEXT,
    yjs     BOOLEAN NOT NULL DEFAULT 0
);
CREATE TABLE adpd_tb (
    id      INTEGER PRIMARY KEY AUTOINCREMENT,
    spzl_id INTEGER,
    spmc    TEXT,
    spkh    TEXT,
    spgg    TEXT,
    spsize  TEXT,
    sl      REAL DEFAULT 0,
    xsy_id  INTEGER,
    time    TEXT,
    yjs     BOOLEAN NOT NULL DEFAULT 0
);

-- settings rows the code only reads or updates
CREATE TABLE CXSet_Table (
    id     INTEGER PRIMARY KEY,
    qc     BOOLEAN NOT NULL DEFAULT 0,
    qczk   REAL NOT NULL DEFAULT 1,
    qczktj BOOLEAN NOT NULL DEFAULT 0,
    cz     BOOLEAN NOT NULL DEFAULT 0,
    czhyzk REAL NOT NULL DEFAULT 1,
    czhytj BOOLEAN NOT NULL DEFAULT 0,
    jm     BOOLEAN NOT NULL DEFAULT 0,
    jmfxe  REAL NOT NULL DEFAULT 0,
    jmjje  REAL NOT NULL DEFAULT 0,
    jmtj   BOOLEAN NOT NULL DEFAULT 0,
    xfjf   REAL NOT NULL DEFAULT 1
);
CREATE TABLE TMSet_Table (
    id  INTEGER PRIMARY KEY,
    BSM TEXT,
    SPM INTEGER NOT NULL DEFAULT 0,
    ZSM INTEGER NOT NULL DEFAULT 0,
    XSM INTEGER NOT NULL DEFAULT 0
);
-- cash drawer: exactly one row (the updates have no WHERE)
CREATE TABLE QX_TB (
    id    INTEGER PRIMARY KEY,
    inije REAL NOT NULL DEFAULT 0,
    zjje  REAL NOT NULL DEFAULT 0,
    time  TEXT NOT NULL
);

-- a product with its current price, category and series
CREATE VIEW SPZLAndSPJG AS
SELECT a.id, a.spmc, a.sptm, a.sphh, a.spdl_id, d.dlmc AS spdl, a.abcl, a.spgg, a.spdw, a.kcxx, a.spjg_id,
       b.SPLSJ, b.SPZDLSJ, b.SPDQZKJ, b.HYJ AS SPHYJ, b.jf, b.SPZPSM, a.sm, a.DJTime, b.SPJGRQ, b.tj,
       x.xlmc, a.xl_id, a.spkh, a.sppp, a.jj, a.jy, a.jytime, a.spsize, a.bztxtime, a.sptm AS spbm
FROM SPZL_Table a
LEFT JOIN SPJG_Table b ON b.id = a.spjg_id
LEFT JOIN SPDL_Table d ON d.id = a.spdl_id
LEFT JOIN spxl_Table x ON x.id = a.xl_id;

-- stock, stock value, average cost and earliest expiry per product
CREATE VIEW KCVIEW AS
SELECT spzl_id, round(sum(SPSL),4) AS kc, round(sum(SPJE),2) AS kcje,
       ifnull(CASE WHEN sum(SPSL) <= 0 THEN 0 ELSE round(sum(SPJE)/sum(SPSL),2) END, 0) AS pjjj,
       min(CASE WHEN CKYY IN (1,12) THEN bztime END) AS bztime1
FROM spck_table WHERE spzl_id IS NOT NULL GROUP BY spzl_id;

-- stock per style number (款号); the average cost is spelled pjj here
CREATE VIEW KHKCVIEW AS
SELECT spkh, round(sum(SPSL),4) AS kc, round(sum(SPJE),2) AS kcje,
       ifnull(CASE WHEN sum(SPSL) <= 0 THEN 0 ELSE round(sum(SPJE)/sum(SPSL),2) END, 0) AS pjj
FROM spck_table WHERE spkh IS NOT NULL GROUP BY spkh;

-- first rows
INSERT INTO CXSet_Table (id, qc, qczk, qczktj, cz, czhyzk, czhytj, jm, jmfxe, jmjje, jmtj, xfjf)
    VALUES (1, 0, 1, 0, 0, 1, 0, 0, 0, 0, 0, 1);
INSERT INTO QX_TB (id, inije, zjje, time) VALUES (1, 0, 0, datetime('now', 'localtime'));
INSERT INTO TMSet_Table (id, BSM, SPM, ZSM, XSM) VALUES (1, '', 0, 0, 0);
INSERT INTO TMSet_Table (id, BSM, SPM, ZSM, XSM) VALUES (2, '', 0, 0, 0);
INSERT INTO TMSet_Table (id, BSM, SPM, ZSM, XSM) VALUES (3, '', 0, 0, 0);
-- sign-in: staff number 1001, password 1001, full rights
INSERT INTO LSH_Table (ygh, ygmc, ygkl, id, datatime, zt, qx)
    VALUES ('1001', '管理员', '1001', 1, '2000-01-01 00:00:00', 0, 1);

COMMIT;
